// The scenes of the game, built in code by the host in place of the engine's scene files.
using UnityEngine;

static class Scenes
{
	public static void Register()
	{
	}
}

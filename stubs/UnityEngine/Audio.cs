// Stand-in for the Unity engine's audio: nothing is heard, and each clip that starts prints a line,
// so that a run shows which sounds played.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }

		void Awake()
		{
			if (playOnAwake && clip != null) Play();
		}

		public void Play()
		{
			if (!enabled || clip == null) return;
			isPlaying = true;
			Debug.Log("Sound: " + clip.name + " (" + name + ")");
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (enabled) Debug.Log("Sound: " + clip.name + " (" + name + ")");
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1)
		{
			Debug.Log("Sound: " + clip.name + " at " + position);
		}
	}
}

/*
 * Starts the attached audio source when the game data's playMusic flag is set, then fades it from
 * silence to maxVolume over fadeTime seconds. The fade coroutines only write the private volume
 * field, and Update copies that field to the source every frame. FadeOut ramps down from the
 * current volume and then stops playback.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour {

	AudioSource audioSource;
	public float fadeTime;

	private float volume;
	public float maxVolume;

	void Start () {
		audioSource = transform.GetComponent<AudioSource>();
		volume = 0.0f;
		GetComponent<AudioSource>().audio.volume = volume;
		if (GameManager.Manager().GetData().playMusic) {
			Debug.Log("Play Music");
			audioSource.Play ();
			FadeIn();
		}
	}

	void Update() {
		audioSource.volume = volume;
	}

	void FadeIn() {
		if (!audio.isPlaying) {
			audio.Play();
		}
		StartCoroutine(VolumeUp(fadeTime));
	}

	void FadeOut() {
		StartCoroutine(VolumeDown(fadeTime, audioSource.volume));
	}

	IEnumerator VolumeUp(float time) {
		float startTime = Time.time;
		while (Time.time < startTime + time) {
			// With fadeTime 2 and maxVolume 1, at 0.5 s in the volume is 0.25.
			volume = Mathf.Lerp(0.0f, maxVolume, (Time.time - startTime)/time);
			yield return null;
		}
		volume = maxVolume;
	}

	IEnumerator VolumeDown(float time, float startVolume)  {
		float startTime = Time.time;
		while (Time.time < startTime + time) {
			volume = Mathf.Lerp(startVolume, 0.0f, (Time.time - startTime)/time);
			yield return null;
		}
		audioSource.Stop();
		Debug.Log("Stop Music");
	}
}

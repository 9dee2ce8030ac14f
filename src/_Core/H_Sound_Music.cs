/*
 * Plays music and one-shot sounds. Awake stores the instance in the static singletone, which
 * playTrack needs before its first call. PlayClipAt makes a temporary object whose AudioSource
 * plays the clip, fully 3D or fully 2D, and destroys that object after the clip's length.
 */
using UnityEngine;

public class H_Sound_Music : MonoBehaviour
{
	public static H_Sound_Music singletone;

	public AudioSource Music;

	public AudioClip[] Tracks;

	private void Awake()
	{
		H_Sound_Music.singletone = this;
	}

	public static void playTrack(int i)
	{
		H_Sound_Music.singletone.Music.clip = H_Sound_Music.singletone.Tracks[i];
		H_Sound_Music.singletone.Music.Play();
	}

	public
 static void PlayClipAt(AudioClip clip, bool is3D, Vector3 pos, float volume, float minDistance, float maxDistance)
	{
		GameObject go = new GameObject("OneShotAudio");
		go.transform.position = pos;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.spatialBlend = is3D ? 1f : 0f;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.Play();
		Object.Destroy(go, clip.length);
	}
}

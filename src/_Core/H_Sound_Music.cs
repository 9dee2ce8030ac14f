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

	// All callers pass (clip, false, Vector3.zero, volume, 3f, 25f or 10f): the bool is the 3D flag (false = 2D,
	// so the position does not matter, hence Vector3.zero), the last two floats are min and max distance
	// (a pitch of 3 would be the top of Unity's range for every voice line and engine sound).
	public static void PlayClipAt(AudioClip clip, bool is3D, Vector3 pos, float volume, float minDistance, float maxDistance)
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

/*
 * Sets up one AudioSource's volume and 3D falloff range from built-in defaults multiplied by
 * inspector scales, then plays either the source's own clip or an entry of adClip as overlapping
 * one-shots.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public AudioSource ad;

	public AudioClip[] adClip;

	[Header("设置部分")]
	public float VolumeScale = 1;
	public float MinDistanceScale = 1;
	public float MaxDistanceScale = 1;

	private float DefaultVolume = 0.15f;
	private float DefaultMinDistance = 25f;
	private float DefaultMaxDistance = 250f;

	void Start()
	{
		if (ad != null)
		{
			ad.volume = DefaultVolume * VolumeScale;

			ad.minDistance = 0;
			ad.maxDistance = 1000;

			ad.minDistance = DefaultMinDistance * MinDistanceScale;
			ad.maxDistance = DefaultMaxDistance * MaxDistanceScale;
		}
	}

	public void PlayAudioSource()
	{
		if (ad.clip != null)
		{
			ad.PlayOneShot(ad.clip);
		}
	}

	public void PlayAudioClip(int i)
	{
		// i must be a valid index into adClip; a null slot plays nothing.
		if (adClip[i] != null)
		{
			ad.PlayOneShot(adClip[i]);
		}
	}
}

using System;
using UnityEngine;

/// <summary>
/// Plays the sound effects (one clip each, named after the effect) through the AudioSource beside it.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private AudioClip[] clips;

	private void Awake()
	{
		string[] names = Enum.GetNames(typeof(SoundEffect));
		clips = new AudioClip[names.Length];
		for(int i = 0; i < names.Length; i++)
			clips[i] = Resources.Load<AudioClip>(names[i]);
	}

	public void PlaySE(SoundEffect effect, float volume = 1)
	{
		PlayOneShot(clips[(int)effect], volume);
	}

	public void PlayOneShot(AudioClip clip, float volume)
	{
		if(SaveSystem.Settings.AudioEnabled) audio.PlayOneShot(clip, volume);
	}
}

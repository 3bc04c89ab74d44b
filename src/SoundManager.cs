using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the sound effect of the given index on the AudioSource of this object.
/// </summary>
public class SoundManager : MonoBehaviour {

	public List<AudioClip> sounds;

	public void PlaySound (int index) {
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = sounds [index];
		source.Play ();
	}

	public void StopSound () {
		GetComponent<AudioSource> ().Stop ();
	}
}

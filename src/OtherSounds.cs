using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A second sound player, so that these sounds play over the SoundManager's on their own AudioSource.
/// </summary>
public class OtherSounds : MonoBehaviour {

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

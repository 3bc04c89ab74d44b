using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the music track of the given index on the AudioSource of this object.
/// </summary>
public class MusicManager : MonoBehaviour {

	public List<AudioClip> musics;

	public void PlayMusic (int index) {
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = musics [index];
		source.Play ();
	}
}

/*
 * Plays the win or the lose music when told the mission ended.
 */
using UnityEngine;

public class MusicController : MonoSingleton<MusicController> {
	public AudioSource winMusic, loseMusic;

	public void MissionEnded( bool success ) {
		( success ? winMusic : loseMusic ).Play();
	}
}

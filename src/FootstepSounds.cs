/*
 * Plays one randomly chosen footstep clip through audioSource whenever PlayFootstep is invoked.
 */
using UnityEngine;

public class FootstepSounds : MonoBehaviour {
	public AudioClip[] footsteps;
	public AudioSource audioSource;
	
	void PlayFootstep () {
		audioSource.clip = footsteps[Random.Range(0,footsteps.Length)];
		audioSource.Play ();
	}
}

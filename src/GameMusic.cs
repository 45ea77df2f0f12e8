/*
 * Destroys every object tagged MenuMusic when it wakes, then plays this object's own AudioSource
 * in Start.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {
	
	private GameObject[] _menuMusic;
	private GameObject[] menuMusic { get { if (_menuMusic == null) { _menuMusic = GameObject.FindGameObjectsWithTag("MenuMusic"); } return _menuMusic; } }

	void Awake () {
		if (menuMusic.Length > 0) {
			for (int i = 0; i < menuMusic.Length; i++) {
				Destroy (menuMusic[i]);
			}
		}
	}

	void Start () {
		audio.Play();
	}
}

/*
 * Loads scene index 0 whenever the Escape key goes down.
 */
using UnityEngine;

public class BackToMain : MonoBehaviour {

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel(0);
		}
	}
}

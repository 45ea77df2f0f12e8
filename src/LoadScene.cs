/*
 * Immediately loads scene index 1 when it starts.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	
	void Start () {
		Application.LoadLevel(1);
	}

	void Update () {
	}
}

using UnityEngine;

public class GameController : MonoBehaviour {

	public int scoreVal;
	public GameObject intro; // Causes instantiation bugs otherwise...

	void Awake () {
		// Grab this gameobject with this tag
		GameObject[] gameControllers = GameObject.FindGameObjectsWithTag("GameController");
		// If there is already one present, destroy this one versus all of the intro tag objects that would be present
		if (gameControllers.Length > 1) {
			Destroy (intro);
			Destroy (gameObject);
		}
		DontDestroyOnLoad(this);
	}

	void Update () {
	
	}
}

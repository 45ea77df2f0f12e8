using UnityEngine;
using System.Collections;

public class IncreaseDifficulty : MonoBehaviour {
	// This script is a base for increasing the difficulty of things, its efficiency can be debated because the objects have to
	// check their distance in relation to the minimum object distance value.  I think the changes can also be made on update functions
	// with a value being broadcasted, but looking at the debug log while playing in game, the values do seem to increase in game...so maybe
	// I shouldnt change it.

	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }
	public float timeBetweenIncreases; // How often in seconds to increase the difficulty value
	public float increaseValue; // How much to increase the difficulty value by

	float difficulty; // 0.0f - 1,0f with increaseValue in  mind
	public float Difficulty { get { return difficulty; } set { difficulty = value; } }

	void Start () {
		StartCoroutine (DoIncrease());
	}

	IEnumerator DoIncrease () {
		while (difficulty < 1) { // Whiel in here, increase difficulty
			while (gm.paused) {
				yield return null;
			}
			yield return new WaitForSeconds(timeBetweenIncreases); // wait some time
			difficulty += increaseValue; // increase it
			if (difficulty > 1) { difficulty = 1; } // If we just increased it and it is greater than 1, just set it to 1...only
			BroadcastMessage("OnDifficultyIncrease", SendMessageOptions.DontRequireReceiver); // broadcast the message to enemy and environment guys to increase difficuty
			yield return null;
		}
	}
}

using UnityEngine;

public class Scoring : MonoBehaviour {

	public int score; // Points this game
	public int banditsKilled; // Bandits shot this game

	private GameController _gc;
	private GameController gc { get { if (_gc == null) { _gc = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>(); } return _gc; } }

	// Keep the score on the GameController, which outlives the level load, so the end scene has it
	public void SaveScore () {
		gc.scoreVal = score;
	}
}

using UnityEngine;

public class IncreaseWorldSpeed : MonoBehaviour {

	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }
	public float startSpeed; // start value
	public float maxSpeed; // end difficulty value, only meaning where the world is not fully zoom zoom by the time we end our game
	public IncreaseDifficulty difficultyIncreaser; // I included a reference to the increaser because I did not want to confuse between say, increasing the speed and enemies at the same time
	private bool move = true; // Also stop if the player dies. I did not want it to continue going at max speed at the end

	// Update the value of the worldSpeed at gm to something in between the min and max speed determined by the difficulty float
	void Update () {
		if (move && !gm.paused) {
		gm.worldMoveValue = Mathf.Lerp(startSpeed, maxSpeed, difficultyIncreaser.Difficulty);
		} else if (!move || gm.paused) {
			gm.worldMoveValue = 0;
		}

	}

	public void StopMoving () {
		move = false;
	}
}

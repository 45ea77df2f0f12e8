using UnityEngine;
using System.Collections;

public class Bandit : MonoBehaviour {

	// Bandit Values
	public int lives = 3; // Lives the bandit has
	public GameObject[] painSFX; // Sound effect to play whenever bandit loses health
	public GameObject dropSFX; // Sound effect for player shooting a bandit
	public bool dead; // Check if the bandit is dead or not, so they cant be shot more than once...

	// Initialized Values
	private Scoring score; // Player's score
	private Floaters _fl; // Floating text popups
	private Floaters fl { get { if (_fl == null) { _fl = GameObject.FindGameObjectWithTag ("Floater").GetComponent <Floaters>(); } return _fl; } }
	private BanditAnimations _anims;
	private BanditAnimations anims { get { if (_anims == null) { _anims = gameObject.GetComponent <BanditAnimations>(); } return _anims; } }

	void Start () {
		score = GameObject.FindGameObjectWithTag ("score").GetComponent <Scoring>();
	}

	// Function call for when this bandit takes damage
	public void LoseLife (int damage) {
		// Randomly play one of the phrases from this array
		Instantiate(painSFX[Random.Range(0, painSFX.Length)],transform.position,transform.rotation);
		// Strict comparison, so damage equal to the remaining lives kills. For example, 3 lives
		// hit for 3 goes to death.
		if (lives > damage) { // If we are > damage, don't kill the bandit
			Debug.Log ("took damage");
			lives -= damage; // Take off 'damage' from bandit's lives
			anims.PlayHitAnim(); // Play the 'got hit' animation
		} else { // Else, kill the bandit...
			lives = 0;
			StartCoroutine(DeathSequence()); 
		}
	}

	// Play animation, then destroy object
	IEnumerator DeathSequence () {
		// The dead flag makes scoring happen once, even if this sequence starts again or the
		// bandit already escaped.
		if (!dead) {
			Instantiate(dropSFX,transform.position,transform.rotation);
			score.banditsKilled++; // Easy to get variables for later on, IE Total bandits shot
			fl.Add ("+10 points"); // Add a floating text item
			score.score += 10; // Add pointzs to your score
			dead = true;
		}
		GetComponent<Collider>().enabled = false; // Disable our collider
		anims.PlayDeathAnim(); // Play the death animation
		// The object is removed one second after the death animation starts.
		yield return new WaitForSeconds(1f); // wait for specified amount of time
		Destroy(gameObject); // Destroy the game object at the end of the death sequence
	}

	// When the bandit gets away from the player...they die, taking off the proper adjust to the players score
	void Update () {
		if (transform.position.z < -5 && !dead) {
			// The escape penalty is 5 points, but the score never drops below zero. For example, 3
			// becomes 0.
			if (score.score >= 5) {
				fl.Add ("-5 points");
				score.score -= 5;
				// Setting dead applies the penalty only once and stops a later kill from awarding
				// points.
				dead = true;
			} else {
				score.score = 0;
				dead = true;
			}
		}
	}
}

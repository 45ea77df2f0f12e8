using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {

	public Scoring score;

	void Start () {
	
	}

	void Update () { 
	
	}

	public GameObject fadeOut; // Prefab object for file to load, fading our character out being the main purpose
	public bool dead;
	public GameObject deathSFX;
	public int lives = 3;

	// Basic lose and gain lives script
	public void LoseLife () {
		if (lives > 1) {
			lives--;
		} else {
			lives = 0;
			StartCoroutine(DeathSequence());
		}
	}
	
	public void AddLife () {
		if (lives < 3) {
			lives++;
		} else {
			lives = 3;
		}
	}

	// Play all of the functions related to losing the game...I.E death
	IEnumerator DeathSequence () {
		dead = true;
		GetComponent<Collider>().enabled = false; // Disable our collider
		score.SaveScore();
		GameObject.FindGameObjectWithTag("GameManager").GetComponent<IncreaseWorldSpeed>().StopMoving ();
		Instantiate(deathSFX,transform.position,transform.rotation);
		GetComponent<PlayerAnimations>().PlayDeathAnim();
		yield return new WaitForSeconds(1.5f); // wait for seconds to play our death animation
		Instantiate(fadeOut,transform.position,transform.rotation); // instantiate our fade out effect
		yield return new WaitForSeconds(1f); // wait for seconds to allow fading out
		Application.LoadLevel(4); // Load the end scene to show your amount of points
	}
}

/*
 * Moves a bullet along its own forward direction at 10 units per second while unpaused; on any
 * trigger contact it takes one life from a Bandit if hit, spawns the impact prefab and destroys
 * itself, otherwise it expires after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {

	private Vector3 newPos;
	public GameObject sfx;
	public GameObject impact;

	private Transform _trans;
	public float lifeTime = 2;
	private Transform trans { get { if (_trans == null) { _trans = gameObject.GetComponent <Transform>(); } return _trans; } }


	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }

	void Start () {
		StartCoroutine(WaitAndDestroy());
	}

	void Update () {
		if (!gm.paused) {
			// Move our position a step closer to the target.
			newPos = trans.position + 10 * Time.deltaTime * trans.forward;
			trans.position = newPos;
		}
	}

	IEnumerator WaitAndDestroy () {
		yield return new WaitForSeconds(lifeTime);
		Destroy (gameObject);

	}

	void OnTriggerEnter (Collider other) {
		// Colliders without a Bandit still get the impact effect and still stop the bullet.
		if (other.gameObject.GetComponent<Bandit>() != null) {
			other.gameObject.GetComponent<Bandit>().LoseLife(1);
		}
		Instantiate(impact, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}

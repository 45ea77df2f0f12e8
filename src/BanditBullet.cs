/*
 * Moves a bandit's bullet along negative z at 17 units per second while the game is unpaused, and
 * destroys it on its first trigger contact or after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class BanditBullet : MonoBehaviour {
	
	private Vector3 newPos;
	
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
			newPos = new Vector3 (trans.position.x, trans.position.y, trans.position.z - 17 * Time.deltaTime);
			trans.position = newPos;
		}
	}

	IEnumerator WaitAndDestroy () {
		// This wait counts game time and ignores gm.paused, so a bullet frozen by the pause flag
		// still expires on schedule.
		yield return new WaitForSeconds(lifeTime);
		Destroy (gameObject);

	}

	void OnTriggerEnter (Collider other) {
			Destroy(gameObject);
	}
}

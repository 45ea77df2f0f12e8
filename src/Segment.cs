using UnityEngine;

public class Segment : MonoBehaviour {

	public float segLength; // Length of this piece along z
	public WorldSpawner ws; // Lays the piece after this one
	public bool doneSpawn; // Has the next piece been laid yet

	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }

	// Ride toward the player, have the next piece laid before the road runs short, and go once passed
	void Update () {
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - gm.worldMoveValue * Time.deltaTime);
		if (!doneSpawn && transform.position.z + segLength < 70) { // 70: where WorldSpawner places new objects
			ws.Spawn(gameObject);
			doneSpawn = true;
		}
		if (transform.position.z + segLength < -10) { // -10: where the road starts
			Destroy(gameObject);
		}
	}
}

/*
 * Pages through the texts array as a tap-to-continue intro while holding the game paused. Each
 * left click plays sfx and advances a page; a click on the last page unpauses the game and
 * destroys this object.
 */
using UnityEngine;

public class Intro : MonoBehaviour {

	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }
	public string[] texts;
	public GUIStyle box;
	public GUIStyle text;
	public AudioClip sfx;
	public int currentPage;

	private float native_width = 240;
	private float native_height = 320;

	void Start () {
	
	}
	private bool intro = true;
	void Update () {
		if (intro) {
			// Set every frame rather than once, so the pause holds for the whole intro.
			gm.paused = true;
			if (Input.GetMouseButtonDown(0)) {
				audio.clip = sfx;
				audio.Play ();
				if (currentPage < texts.Length-1) {
					currentPage++;
				} else {
					gm.paused = false;
					intro = false;
					Destroy(gameObject);
				}
			}
		}
	}

	void OnGUI () {
		float win_width = Screen.width / native_width;
		float win_height = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (win_width, win_height, 1));
		
		if (intro) {
			GUI.Box (new Rect (0, 115, 241, 90), string.Empty, box);
			GUI.Label (new Rect (10, 135, 220, 30), texts [currentPage], text);
			GUI.Label (new Rect (10, 190, 220, 30), "-tap continue-", text);
		}
	}
}

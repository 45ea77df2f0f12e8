using UnityEngine;
using System.Collections;

public class InputManager : MonoBehaviour {

	private bool wasClick = true;
	private bool disableClicks;
	private bool disableRightClicks;
	private Shoot shoot;
	public bool mouseDown;
	public LayerMask layers;
	public Vector3 mousePos;
	private float dragStart;
	private GameManager _gm;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }

	void Start () {
		shoot = GetComponent<Shoot>();
	}

	// grab the value, used by Shoot.cs For reseting our laser sights
	public bool GetWasClick () {
		return wasClick;
	}

	// Mostly deterimines which function to call depending on which button is clicked
	// or dragged or released, I tried to make sure no variables would be repeated from
	// the proper click version.
	void Update () {
		   
		if (Input.GetMouseButtonUp(0)) {
			StopCoroutine("MouseDrag");
			mouseDown = false;
			if (disableClicks) {
				return;
			}
			if (wasClick) {
				OnLeftClick();
			} else {
				wasClick = true;
			}
		}
		
		if (Input.GetMouseButtonDown(1)) {
			if (disableClicks) {
				return;
			}
			OnRightClick();
			LockRightClicks ();
		}
		
		if (Input.GetMouseButton(0) && !mouseDown) {
			mouseDown = true;
			wasClick = true;
			StartCoroutine("MouseDrag");
		}
		
		
	}

	// A constant check if the mouse is being pressed on down, it is overriden by the wasClick setting
	// and a coroutine set to 0.2f to see if something has been dragged or not only once.  Once it is wasClick = true
	// the rest of the time when it changes in irrelevant to the overall result
	IEnumerator MouseDrag () {
		StopCoroutine("ClickChecker");
		wasClick = true;
		StartCoroutine("ClickChecker");
		while (true) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 20, layers)) {	
				mousePos = hit.point;
			}
			yield return null; 
		}
	}

	// Wait 0.2f and then set it to zero for the Mouse drag coroutine
	// This allows for held down mouse to only be read as a sigler drag
	// so that when the inital touch up results...it results in only
	// one firing event instead of what would have been ten+.
	IEnumerator ClickChecker () {
		yield return new WaitForSeconds(0.2f);
		wasClick = false;
	}

	// lock the left click for a specific amount of time, to prevent spam 
	// in the future it can be tuned, could also be implemented to possible
	// only get 3 clicks per second by lowering time... one idea is when we 
	// have multiple types of shooting and the player can choose which kind 
	// of shot to shoot...much could be built off of this...
	IEnumerator lockClicks () {
		disableClicks = true;
		yield return new WaitForSeconds(0.4f);
		disableClicks = false;
	}

	IEnumerator LockRightClicks () {
		disableRightClicks = true;
		yield return new WaitForSeconds(0.4f);
		disableRightClicks = false;
	}


	// Hook these into a sepcific shooting script to add some variation...
	void OnDoubleClick () {
		
	}

	void OnLeftClick () {
		if (!gm.paused) {
			shoot.ShootBullet();
		}
	} 

	void OnRightClick () {

	}  

	
}

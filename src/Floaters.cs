/*
 * Shows queued strings one at a time as fading on-screen labels. Add appends to a list; the
 * DoFloaters coroutine takes the front entry with GetText, fades it in over fadeTime, holds it for
 * longDisplay if more remain queued or shortDisplay if not, then fades it out, waiting between
 * steps while gm.paused is true. OnGUI draws the current text in a 240 by 320 virtual layout
 * scaled to the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Floaters : MonoBehaviour {

	public float longDisplay;
	public float shortDisplay;
	private string currentText; // the text that will be rendered on screen
	public List<string> floaters = new List<string>();
	public GUIStyle floaterStyle;
	public float fadeTime;
	private float screenHeightComp;
	private float underBannerPos;
	private GameManager _gm;
	private float native_width = 240;
	private float native_height = 320;
	private GameManager gm { get { if (_gm == null) { _gm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>(); } return _gm; } }

	void Start () {
		screenHeightComp = Screen.height / native_height;
		// Turns a 50-pixel offset into virtual units: on a 640-pixel-high screen the scale is 2,
		// giving 25.
		underBannerPos =  50 / screenHeightComp;
		StartCoroutine (DoFloaters());
	}

	IEnumerator DoFloaters () {

		while (true) {
			while (gm.paused) {
				yield return null;
			}
			if (floaters.Count > 0) {
				GetText ();
				
				while (gm.paused) {
					yield return null;
				}

				// wait till its time to display
				FadeIn(fadeTime);
				yield return new WaitForSeconds(fadeTime);
				
				if (floaters.Count > 0) {
					yield return new WaitForSeconds(longDisplay);
				} else {
					yield return new WaitForSeconds(shortDisplay);				
				}

				while (gm.paused) {
					yield return null;
				}
				
				FadeOut(fadeTime);

				yield return new WaitForSeconds(fadeTime);
				
			} else {
				yield return null;
			}
		}
	}

	// Function to add floating text to our function
	public void Add (string floatText) {
		floaters.Add (floatText);
	}

	// Function to grab the next text in our list of text to display
	public void GetText () {
		currentText = floaters[0];
		floaters.RemoveAt (0);
	}

	// Some alpha fading...
	void FadeIn (float duration) {
		StartCoroutine( Fade( 1.0f, 0.0f, duration, floaterStyle ) );
	}
	
	void FadeOut (float duration) {
		StartCoroutine( Fade( 0.0f, 1.0f, duration, floaterStyle ) );
	}
	
	/// <summary>
	/// The lerp factor is remaining time over total, falling from 1 to 0, so alpha moves from
	/// endAlpha to startAlpha; FadeIn's arguments of 1 and 0 therefore end fully opaque.
	/// </summary>
	IEnumerator Fade ( float startAlpha, float endAlpha, float duration, GUIStyle style ) {
		float time = duration;
		while ( duration > 0 ){
			while (gm.paused) {
				yield return null;
			}
			duration -= Time.deltaTime;
			style.normal.textColor = new Vector4(style.normal.textColor.r,style.normal.textColor.g,style.normal.textColor.b,Mathf.Lerp(startAlpha,endAlpha ,(duration / time)));
			yield return null;
		}
	}

	void OnGUI (){
		float win_width = Screen.width / native_width;
		float win_height = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (win_width, win_height, 1));
		GUI.Label (new Rect (10, underBannerPos + 25, 105, 22), currentText, floaterStyle);
		
	}
}

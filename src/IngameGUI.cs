/*
 * Draws the in-game heads-up bar in a 240 by 320 virtual layout scaled to the screen: a top
 * background, the score, a badge textured by the character's life count, and one shell icon per
 * round in weapon slot 1. Update refreshes shells and badge each frame.
 */
using UnityEngine;

public class IngameGUI : MonoBehaviour {

	// Which gui styles do we include?
	public GUIStyle ivoryText;
	public GUIStyle topBG;
	public GUIStyle badge;
	public GUIStyle orangeText;
	public GUIStyle shell;
	public Character charScript;
	public Shoot shooting;
	public Scoring scoreScript;
	public int shells; // How many shells do we have left
	public Texture2D[] lives; // an array to determine which heartstyle to use
	private float screenHeightComp;
	private float underBannerPos;
	public bool bannerSpacing = true;
	private float native_width = 240;
	private float native_height = 320;

	void Start () {
		screenHeightComp = Screen.height / native_height;
		if (bannerSpacing) {
			underBannerPos = 50;
		} else {
			underBannerPos = 10;
		}
	}
	
	void OnGUI () {
		float win_width = Screen.width / native_width;
		float win_height = Screen.height / native_height;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (win_width, win_height, 1));
		GUI.Box (new Rect (0, 0, 241, underBannerPos + 15), string.Empty, topBG);
		GUI.Label (new Rect(4, underBannerPos - 3, 105, 15), "Score : ", ivoryText);
		GUI.Label (new Rect(65, underBannerPos - 3, 105, 15), string.Empty + scoreScript.score, orangeText);
		GUI.Box (new Rect(218, underBannerPos - 7, 19, 17), string.Empty, badge);
		int heightSpacer = 15 + (int)underBannerPos;
		
		int spacer = 9;
		for (int i = 0; i < shells; i++) {
			// Icons stack upward: with 3 shells and spacer 9, i of 0, 1 and 2 gives y offsets of
			// 27, 18 and 9 past heightSpacer.
			GUI.Box (new Rect(218, heightSpacer + spacer * shells - spacer*i, 17, 17), string.Empty, shell);
		}
	}

	void Update () {
		shells = shooting.weapons[1].ammo;
		badge.normal.background = lives[charScript.lives];
	}
}

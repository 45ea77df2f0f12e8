using UnityEngine;

public class FadeOut : MonoBehaviour {
	
	public Texture2D theTexture;
	private float StartTime;
	
	// Use this for initialization
	void Start () {
		StartTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - StartTime >= 3f) {
			Destroy(gameObject);
		}
	}
	
	void OnGUI() {
		GUI.color = Color.black;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Lerp(0, 1, Time.time-StartTime));
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);
	}
}

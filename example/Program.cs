using System;
using System.Linq;
using UnityEngine;

// The start: does the engine's part on a 240 x 320 screen at 50 frames a second, reading commands
// from standard input, one a line, and printing what the player would see and hear after each.
public static class Program {
	public static void Main () {
		Play.Begin();
		Show();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] n = w.Skip(1).Select(s => float.TryParse(s, out float f) ? f : float.NaN).ToArray();
			if (w.Length == 0 || n.Any(float.IsNaN)) { Usage(); continue; }
			if (w[0] == "tap" && n.Length == 2) Play.Tap(n[0], n[1]);
			else if (w[0] == "hold" && n.Length == 3) Play.Hold(n[0], n[1], n[2]);
			else if (w[0] == "wait" && n.Length == 1) Play.Wait(n[0]);
			else if (w[0] == "back" && n.Length == 0) Play.Back();
			else if (w[0] == "ad" && n.Length == 0) { AdMobAndroidManager.TapBanner(); Console.WriteLine("ads clicked: " + PlayerPrefs.GetInt("adsClicked")); }
			else { Usage(); continue; }
			Show();
		}
	}

	static void Usage () { Console.WriteLine("commands: tap X Y | hold X Y SECONDS | wait SECONDS | back | ad"); }

	// The level, what OnGUI drew, what can be tapped where, and the sounds since the last command
	static void Show () {
		Console.WriteLine("level " + Application.loadedLevel);
		if (Application.loadedLevel == 4) Console.WriteLine("score saved: " + GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().scoreVal);
		if (GUI.drawn.Count > 0) Console.WriteLine("gui: " + string.Join(", ", GUI.drawn));
		Camera camera = Camera.main;
		if (camera != null) {
			var seen = Host.objects.Where(o => o.activeInHierarchy && o.renderer != null && o.renderer.enabled).Select(o => {
				Collider box = o.GetComponent<Collider>();
				return new { o.name, p = camera.WorldToScreenPoint(o.transform.position + (box == null ? new Vector3() : box.center)) };
			}).Where(s => s.p.z > 0 && s.p.x >= 0 && s.p.x <= Screen.width && s.p.y >= 0 && s.p.y <= Screen.height).Select(s => string.Format("{0} ({1:0}, {2:0})", s.name, s.p.x, s.p.y));
			Console.WriteLine("seen: " + string.Join(", ", seen));
		}
		if (AudioSource.played.Count > 0) Console.WriteLine("sounds: " + string.Join(", ", AudioSource.played.GroupBy(s => s).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
		AudioSource.played.Clear();
	}
}

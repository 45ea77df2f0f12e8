using UnityEngine;

// The engine's part that a phone would play: the frames and the touches, for the start and the tests
public static class Play {
	// Loads level 0, which loads the game, and runs until the game's first frame is done
	public static void Begin () {
		Host.Reset();
		Time.deltaTime = 0.02f;
		Application.levelBuilder = Levels.Build;
		Application.LoadLevel(0);
		Frames(3);
	}

	public static void Frames (int n) {
		for (int i = 0; i < n; i++) Host.Step();
	}

	public static void Wait (float seconds) { Frames((int)System.Math.Round(seconds / Time.deltaTime)); }

	// A touch released on the next frame
	public static void Tap (float x, float y) { Hold(x, y, 0); }

	public static void Hold (float x, float y, float seconds) {
		Input.Touch(x, y);
		Frames(1);
		Wait(seconds);
		Input.Release();
		Frames(1);
	}

	// The phone's back key; a few frames so the loaded level starts
	public static void Back () {
		Input.Press(KeyCode.Escape);
		Frames(3);
	}
}

using UnityEngine;

public class GameManager : MonoBehaviour {
	// This script is for storing our values in either 1 place (IE Set a variable to include here)
	// or a few places...  Nothing else is here I think
	public float movableAreaWidth; // Width the player can move on the x axis
	public float movableAreaHeight; // Height the player can move on the z axis
	public float worldMoveValue; // how quickly will the terrain move at...1 being the default
	public bool worldIsSpawned; // Make sure the world is spawned so that it doesn't spawn a billion of them...
	public float progress; // How far the player has to go to the end of the game
	public float xMovableWidth = 5;
	public float zMovableWidth = 5;

	public bool paused; // Some functions are written to check if true...
}

using UnityEngine;

public class Shoot : MonoBehaviour {

	[System.Serializable]
	public class Weapon {
		public GameObject bullet; // Prefab this weapon fires
		public int ammo; // Shells left, shown by IngameGUI
	}
	public Weapon[] weapons;
	public Transform gun; // Where the bullets leave from

	private InputManager _input;
	private InputManager input { get { if (_input == null) { _input = GetComponent<InputManager>(); } return _input; } }

	// Fire the first weapon's bullet from the gun toward the point the touch hit
	public void ShootBullet () {
		Instantiate(weapons[0].bullet, gun.position, Quaternion.LookRotation(input.mousePos - gun.position));
	}
}

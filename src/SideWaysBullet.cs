/*
 * Flies a bullet diagonally down-left or down-right at a fixed speed, rotated to match, and
 * damages the chumtoad on contact. left and damage must be set before Start, since the direction
 * is computed once there. The bullet is destroyed below y = -1 or beyond |x| = 22.
 */
using UnityEngine;

public class SideWaysBullet : MonoBehaviour {

	public bool left {get;set;}
	public int damage {get;set;}

	public float speed;

	private Vector3 movementVector;

	void Start () {
		movementVector = getMovementVector ();
		rotateCorrectly ();
	}

	void Update () {
		move ();
		stopTheBullet ();
	}

	private void rotateCorrectly() {
		if (left) {
			transform.eulerAngles = new Vector3 (0, 0, -45);
		} else {
			transform.eulerAngles = new Vector3 (0, 0, 45);
		}
	}


	private void move() {
		transform.position += movementVector * Time.deltaTime;
	}

	/// <summary>
	/// Normalising first keeps the diagonal speed equal to speed; with speed 5 and left, each
	/// second moves about (-3.54, -3.54).
	/// </summary>
	private Vector3 getMovementVector() {
		Vector3 movementVector;
		if (left) {
			movementVector = new Vector3 (-1, -1, 0);
		} else {
			movementVector = new Vector3 (1, -1, 0);
		}
		movementVector.Normalize ();
		movementVector *= speed;
		return movementVector;
	}

	private void stopTheBullet() {
		Vector3 pos = transform.position;
		if (pos.y < -1 || Mathf.Abs (transform.position.x) > 22) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.transform.name.Equals ("chumtoad")) {
			other.GetComponent<Chumtoad> ().takeDamage (damage);
			Destroy (this.gameObject);
		}
	}
}

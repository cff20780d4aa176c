/*
 * Moves a bullet along a direction taken from a rotation angle, destroys it once it leaves a wide
 * box around the play area, and damages the player on contact.
 */
using UnityEngine;

public class DirectionBullet : MonoBehaviour {
	public float speed;
	public int damage { get; set; }

	private Vector3 movementVector;

	void Start () {
	
	}

	void Update () {
		move ();
		stopTheBullet ();
	}

	void move(){
		transform.position += movementVector * speed * Time.deltaTime;
	}

	public void giveAngle(float angle){
		transform.eulerAngles = new Vector3 (0, 0, angle);
		float ang = angle;
		if (angle > 180) ang = angle - 360;
		movementVector = getCustomMovementVector(ang);
	}

	Vector3 getCustomMovementVector(float ang){
		Vector3 vector;
		// The angle is mapped linearly, not with trigonometry: 45 gives x=0.5 and y=-0.5, which
		// normalizes to about (0.71,-0.71); 0 points straight down, and 270 (taken as -90) gives
		// (-1,0), straight left.
		float x = ang/90;

		//transforms x between -1 and 1, to 0 and 1
		float y = Mathf.Abs(1 - Mathf.Abs(x));
		y *= -1;

		vector = new Vector3 (x, y, 0);
		vector.Normalize ();
		return vector;
	}

	void stopTheBullet(){
		if (transform.position.y < -11 || (Mathf.Abs(transform.position.x - 5) > 20)) {
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.transform.name.Equals ("chumtoad")) {
			other.GetComponent<Chumtoad> ().takeDamage(damage);
			Destroy (gameObject);
		}
	}
}

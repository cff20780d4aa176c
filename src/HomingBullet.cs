/*
 * Falls at a fixed speed while drifting sideways toward the player, faster the farther it has
 * dropped, and damages the player on contact.
 */
using UnityEngine;

public class HomingBullet : MonoBehaviour {
	public float speed;
	public int damage { get; set; }

	Transform chumtoad;
	float startPos;
	float xDirection;

	void Start () {
		chumtoad = GameObject.Find ("chumtoad").transform;
		
		startPos = transform.position.y;
		xDirection = 0;
	}
	
	void Update () {
		move ();
		stopTheBullet ();
		moveTowardsChumtoad ();
	}

	void move(){
		transform.position += new Vector3 (xDirection, -speed, 0) * Time.deltaTime;
	}

	void stopTheBullet(){
		if (transform.position.y < -1) {
			Destroy (this.gameObject);
		}
	}

	void moveTowardsChumtoad(){
		float currentDiff = startPos - transform.position.y;
		// Sideways speed grows with the distance fallen: after 2.75 units it is half the fall
		// speed, after 5.5 it matches it. move runs first and uses the previous frame's value, so
		// the first frame falls straight.
		xDirection = speed*(currentDiff / 5.5f);

		Vector3 relToChumtoad = chumtoad.position - transform.position;
		if (relToChumtoad.x < 0)
			xDirection = -xDirection;
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.transform.name.Equals ("chumtoad")) {
			other.GetComponent<Chumtoad> ().takeDamage(damage);
			Destroy (gameObject);
		}
	}
}

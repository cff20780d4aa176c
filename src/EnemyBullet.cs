/*
 * Carries an enemy bullet straight down at a fixed speed, deletes it below y -1, and applies its
 * damage to the player on contact before destroying itself.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	public float speed;
	public int damage { get; set; }
	public int type { get; set; }

	void Start () {
	
	}
	
	void Update () {
		move ();
		stopTheBullet ();
	}

	void move(){
		transform.position += new Vector3 (0, -speed, 0) * Time.deltaTime;
	}

	void stopTheBullet(){
		if (transform.position.y < -1) {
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

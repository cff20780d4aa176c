using UnityEngine;

public class Bullet: MonoBehaviour {
		public float speed;

		public int damage { get; set; }
		private BoxCollider2D boxCollider;


		void Start() {
			boxCollider = GetComponent<BoxCollider2D>();
		}
		
		// Update is called once per frame
		void Update () {
			//every update the bullet is going one step up
			move();
			stopTheBullet();
		}

		void move() {
			transform.position += new Vector3(0, speed, 0) * Time.deltaTime; //I could not just add speed since it is one float and vector 2 or 3
		}

		void stopTheBullet () {
			// Player bullets travel upward only, so they are removed once they pass y = 11, the
			// boss spawn height.
			if (transform.position.y > 11) {//reached the edge of the page
				Destroy(this.gameObject);
			}
		}

		public void setPosition (float x, float y) {
			transform.position = new Vector3 (x, y, 0);
		}
		
		void OnTriggerEnter2D (Collider2D other) { //if the bullet shoots some other objects
			// Only colliders directly under EnemiesParent or BossParent take damage. Hits on the
			// boss's children, such as the invisible wall, go through Boss.takeDamage only if that
			// child itself carries Boss.
			if (other.transform.parent != null) {
				if (other.transform.parent.name.Equals("EnemiesParent")) {
					other.gameObject.GetComponent<Enemy> ().takeDamage (damage);
					Destroy (this.gameObject);
				} else  if (other.transform.parent.name.Equals("BossParent")) {
					other.gameObject.GetComponent<Boss> ().takeDamage (damage);
					Destroy (this.gameObject);
				} 
			}
		}
}

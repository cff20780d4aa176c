/*
 * Moves a money pickup downward each frame, removes it below y = -5, and on touching the chumtoad
 * adds its reward to the current level's score and refreshes the display. Level.spawnMoney sets
 * its type through init right after instantiating it.
 */
using UnityEngine;

public class Money : MonoBehaviour {


	public float speed;

	private int type;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		move ();
		stopTheMoney ();
	}

	/// <summary>
	/// Type selects sprite money{type} and the reward; type 3 ends at four times the original scale
	/// with its collider height halved.
	/// </summary>
	public void init(int type) {
		this.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Prefabs/Money/money" + type);
		this.type = type;
		transform.localScale = transform.localScale * 2;
		if (type == 3) {
			transform.localScale = transform.localScale*2;
			Vector2 s = GetComponent<BoxCollider2D> ().size;
			GetComponent<BoxCollider2D> ().size = new Vector2 (s.x, s.y/2);
		}
	}

	private void move() {
		transform.position += new Vector3 (0, -speed, 0) * Time.deltaTime;
	}

	private void stopTheMoney() {
		if (transform.position.y < -5) {
			Destroy (this.gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.transform.name.Equals ("chumtoad")) {
			GameObject.Find ("LevelsParent").transform.GetChild (0).GetComponent<Level> ().score.money (this.type);
			GameObject.Find ("LevelsParent").transform.GetChild (0).GetComponent<Level> ().updateUI ();
			Destroy (this.gameObject);
		}
	}
}

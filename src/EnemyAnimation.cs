using UnityEngine;

public class EnemyAnimation : MonoBehaviour {

	public int type;

	SpriteRenderer spriteRenderer;
	Sprite[] sprites;

	int which;
	public float timeBetweenFrames;
	float timeCount;

	int[] max;

	void Start () {
		// Frame counts per type, indexed by type. Types 0 and 3 show only their idle sprite, and
		// type 4 skips the lookup.
		max = new int[4]{1, 6, 11, 1};

		spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();

		Sprite idle = Resources.Load<Sprite>("Prefabs/Enemies/Sprites/enemy"+type+"sprite0");
		spriteRenderer.sprite = idle;

		//normal enemies - sprite animations
		if (type != 4){
			loadSprites ();
		} else {		//tank enemies - certain sprites for different damages
			// A tank picks one of three sprites at random and is not animated.
			int tankType = Mathf.FloorToInt(Random.value*3) % 3;
			spriteRenderer.sprite = Resources.Load<Sprite>("Prefabs/Enemies/Sprites/tank"+tankType);
		}
	}

	void Update () {
		if (type != 4) {
			timeCount += Time.deltaTime;

			if (timeCount > timeBetweenFrames) {
				// The leftover time is kept, so frames stay in step even when a frame takes longer
				// than timeBetweenFrames.
				timeCount %= timeBetweenFrames;
				nextFrame ();
			}
		}
	}

	void loadSprites(){
		sprites = new Sprite[max [type]];
		for (int i = 0; i < max[type]; i++) {
			sprites [i] = Resources.Load<Sprite> ("Prefabs/Enemies/Sprites/enemy"+type+"sprite"+i);
		}
	}	

	void nextFrame(){
		which++;
		which %= max [type];
		spriteRenderer.sprite = sprites [which];
	}

}

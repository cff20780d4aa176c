/*
 * A falling pickup whose type selects both its sprite and its effect: touching the player restores
 * full hp, starts a speed boost or starts a fire-rate boost, and any type is destroyed on pickup.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	public int type;
	public float speed;
	//type 0 is regen hp
	//type 1 is speed boost
	//type 2 is rofBoost

	void Start () {
		
	}

	void Update () {
		move();
		stop();
	}

	public void init(int type){
		// Sets both the sprite, chosen by number, and the type that the pickup effect reads.
		GetComponent<SpriteRenderer>().sprite=Resources.Load<Sprite>("Prefabs/Money/money"+type);
		this.type=type;
	}

	void move(){
		transform.position += new Vector3(0,-speed,0) * Time.deltaTime;
	}

	void stop(){
		if(transform.position.y<-5)
			Destroy(this.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.transform.name.Equals("chumtoad")){
			if(type==0){
				other.GetComponent<Chumtoad>().hp=other.GetComponent<Chumtoad>().max_hp;
				other.GetComponent<Chumtoad>().updateUI ();
			}else if(type==1){
				other.GetComponent<Chumtoad>().speedBoost();
			}
			else if(type==2){
				other.GetComponent<Chumtoad>().rofBoost();
			}
			Destroy(this.gameObject);
		}
	}
}

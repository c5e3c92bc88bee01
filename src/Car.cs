/*
 * Moves the player car sideways one unit per key press and reports a crash to _game when a car's
 * trigger touches the Player-tagged car.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	_game main;
	Vector3 position;
	float newPositionX;
	public bool Enabled = false;
	public bool isPlayer;
	float speedX = 10;
	// Use this for initialization
	void Start () {
		main = GameObject.Find("_GameScript").GetComponent<_game>();		
		position = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if(main.GameMode == egGameMode.egGame && isPlayer) Move();
	}
	void Move(){
		if(newPositionX!=0){
			// newPositionX is the distance left to travel; at 0.02 s per frame each step is 0.2,
			// and once under 0.1 is left, x snaps to a whole number.
			float move = speedX * Time.deltaTime * (newPositionX>0 ? 1:-1);
			newPositionX -= move;
			position.x += move;
			if(Mathf.Abs(newPositionX)<0.1f){
				newPositionX = 0;
				position.x = Mathf.Round(position.x);
			}
		}
		transform.position = position;
	}
	public void Left(){
		// A new step is ignored until the previous one has finished.
		if(newPositionX==0){
			if(transform.position.x > -5.5f)newPositionX = -1;
		}
	}
	public void Right(){
		if(newPositionX==0){
			if(transform.position.x < 4.5f)newPositionX = 1;
		}	
	}
	void OnTriggerEnter(Collider collider){
		if (collider.tag == "Player"){
			main.OnCarCollision();
		}
	}
	public void Clear(){
		newPositionX = 0;
		position = transform.position;
		position.x = 0;
		transform.position = position;
	}
}

/*
 * Holds the car and road-segment prefabs and spawns each car at a fixed point, attaching a fresh
 * Car component to it.
 */
using UnityEngine;

public class GlobalData : MonoBehaviour {
	public Transform objCar;//префаб машинки
	public Transform objBox;//префаб дорожного сегмента
	
	Vector3 RespPoint = new Vector3(0,1.25f,0);
	void Start () {
		
	}
	public Car CreateCar(){
		GameObject newcar = (GameObject)Object.Instantiate(objCar.gameObject, RespPoint, transform.rotation);
		return newcar.AddComponent<Car>();
	}
}

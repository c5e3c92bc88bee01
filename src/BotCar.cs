using UnityEngine;

/// <summary>
/// Empty behaviour with no logic; the track moves oncoming cars itself through Car.
/// </summary>
public class BotCar : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

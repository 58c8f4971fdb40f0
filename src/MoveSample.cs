using UnityEngine;

/// <summary>
/// Moves 2 units along x and back indefinitely, starting after 0.1 s.
/// </summary>
public class MoveSample : MonoBehaviour{

	// Use this for initialization
	void Start (){
		//Create a hashtable of values and pass it as the second parameter, we'll include "easetype" and "looptype"
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}

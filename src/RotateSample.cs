using UnityEngine;

/// <summary>
/// Rotates by 0.25 on x and back indefinitely, starting after 0.4 s.
/// </summary>
public class RotateSample : MonoBehaviour {

	// Use this for initialization
	void Start (){
		//Create a hashtable of values and pass it as the second parameter, we'll include "easetype" and "looptype"
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}

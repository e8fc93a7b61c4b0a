/*
 * Whenever any collider enters this trigger, asks the ball controller object to run FaultCounter.
 */
using UnityEngine;

public class FaultTrigger : MonoBehaviour {
	public GameObject ballController;

	void OnTriggerEnter(Collider other) {		
		ballController.SendMessage("FaultCounter", SendMessageOptions.RequireReceiver);
	}
}

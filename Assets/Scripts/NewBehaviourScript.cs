/*
 * Prints a console message each time its object's collider starts touching another; its other
 * methods are empty.
 */
using UnityEngine;

[System.Serializable]
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	
	}
	

	public void Update () {
	

	}
	public void OnCollisionEnter(Collision collision){
		print("Collision Detected");
	}

	public void Main () {
	}
}

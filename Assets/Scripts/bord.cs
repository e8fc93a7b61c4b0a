/*
 * At start, places its object at a bottom screen corner, eight world units in front of the main
 * camera.
 */
using UnityEngine;

[System.Serializable]
public class bord : MonoBehaviour {
	public int type;
	private Camera cam;
	
	// Use this for initialization
	public void Start () {
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		// A type of 1 gives bottom-left and 2 gives bottom-right; any other type leaves the
		// position untouched.
		if(type == 1)
			transform.position = cam.ScreenToWorldPoint(new Vector3(0,0,8));
		
		else if(type == 2)
			transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width,0,8));
		
	}
	
	public void Main () {
	}
	
	
}

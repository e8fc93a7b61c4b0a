/*
 * Keeps the screen awake, spins the big ball in a looping ping-pong tween, quits on Escape, and
 * can open a store page.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	public GameObject bigBall;
	private float ballRotation = 8.0f;

	// Use this for initialization
	void Start () {
	Screen.sleepTimeout = SleepTimeout.NeverSleep;
	RotateBall();
	
	}
	
	void Update() {
		if(Input.GetKeyUp(KeyCode.Escape)) {
			ApplicationEx.Quit();
		}
	}
	
	void RotateBall(){
		iTween.RotateBy(bigBall, iTween.Hash("x", 2.0f, "y", -3.8f, "name", "bigball", "time", ballRotation, "looptype", "pingpong", "easetype", "linear"));		
		
	}
	
	/// <summary>
	/// Stops the tween by the name RotateBall gave it, waits half a second, then loads the soccer
	/// scene.
	/// </summary>
	private IEnumerator PlayButton(){
		iTween.StopByName ("bigball");
		yield return new WaitForSeconds(.5f);
		Application.LoadLevel("soccer");
		
	}
	
	void RateApp(){
		Application.OpenURL("market://details?id=com.example.goal");
	}
	
	

	
}

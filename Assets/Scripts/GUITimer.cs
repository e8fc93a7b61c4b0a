/*
 * Counts elapsed time while timing is on and redraws it every frame as a minutes:seconds label on
 * the attached tk2d text mesh; BeginTimer resets and starts the count, EndTimer freezes it.
 */
using UnityEngine;

public class GUITimer : MonoBehaviour {
	private tk2dTextMesh textMesh;
	private bool isTiming;
	private float timer;
	private int seconds;
	private int minutes;
	private int hours;
	
	void Start  () {
		textMesh = GetComponent<tk2dTextMesh>();
	}
	
	void FixedUpdate(){
		if (isTiming) {		
			timer+= Time.deltaTime;
		}
	}
	
	void LateUpdate(){		
		textMesh.text = formatedTimeString (timer);
		textMesh.Commit();
		
	}
	
	void BeginTimer(){
		timer = 0.0f;
		isTiming = true;
		
	}

	
	void EndTimer(){
		isTiming = false;
	}
	
	/// <summary>
	/// Example: 125.7 seconds gives 2 minutes and 5 seconds, shown as 02:05.
	/// </summary>
	private string formatedTimeString(float input){		
		int minutes = Mathf.FloorToInt(input / 60f);
		int seconds = Mathf.FloorToInt(input - minutes * 60);

		string formatString = minutes < 10 ? "0" + minutes.ToString() : minutes.ToString();
		formatString += ":";
		formatString += seconds < 10 ? "0" + seconds.ToString() : seconds.ToString();
		return formatString;
	}
	
}

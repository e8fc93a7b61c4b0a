/*
 * Shows a given integer score on the attached tk2d text mesh, committing each change.
 */
using UnityEngine;

public class GUIScoreCounter : MonoBehaviour {
	private tk2dTextMesh textMesh;

	void Start  () {
		textMesh = GetComponent<tk2dTextMesh>();
	}

	void DisplayScore(int myscore){
		textMesh.text = myscore.ToString();		
		textMesh.Commit();
	}
}

// Working replacement for 2D Toolkit's text mesh: the text is shown once it is committed.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = "";
	string shown = "";

	public void Commit() {
		if (text != shown) Engine.Say(gameObject, text);
		shown = text;
	}
}

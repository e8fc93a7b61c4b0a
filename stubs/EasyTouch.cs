// Working replacement for the EasyTouch plug-in: the touch-start event and the gesture it hands on.
using UnityEngine;

public class Gesture {
	public GameObject pickObject;
	public Vector2 position;
}

public static class EasyTouch {
	public delegate void TouchStartHandler(Gesture gesture);
	public static event TouchStartHandler On_TouchStart;

	/// <summary>The device's call: a touch starts at a screen position over an object, or over none (null).</summary>
	public static void TouchStart(GameObject pickObject, Vector2 position) {
		if (On_TouchStart != null) On_TouchStart(new Gesture { pickObject = pickObject, position = position });
	}
}

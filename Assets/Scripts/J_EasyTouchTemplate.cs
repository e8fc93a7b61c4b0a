/*
 * Empty component: its only method, Main, has no body and does nothing.
 */
using UnityEngine;

[System.Serializable]
public class J_EasyTouchTemplate : MonoBehaviour {
	public void Main () {
	}
}

/*
 * Exposes one pursuit flag through a static instance set in Awake.
 */
using UnityEngine;

public class CameraController1 : MonoBehaviour {

	public static CameraController1 instance;
	public bool _isTargetPursuit;

	void Awake(){
		instance = this;
	}
}

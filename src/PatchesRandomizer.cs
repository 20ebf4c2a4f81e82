/*
 * Holds the current map patch behind a static instance.
 */
using UnityEngine;

public class PatchesRandomizer : MonoBehaviour {

	public static PatchesRandomizer instance;
	public GameObject goCurrentPatch;

	void Awake(){
		instance = this;
	}
}

using UnityEngine;

public class MapScripts : MonoBehaviour {

	// Ro_TL turns left, Ro_TR right, Ro_T is a junction that turns both ways.
	public enum MapType { Ro_TL, Ro_TR, Ro_T }

	public MapType _MapType;
}

/*
 * Tags an obstacle with one of two actions, set per object.
 */
using UnityEngine;

public class ObstacleScript : MonoBehaviour {

	public enum Action { Up, Down }

	public Action _Action;
}

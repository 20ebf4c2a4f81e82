/*
 * Tracks progress along a polyline of checkpoints. SetNextMidPointandRotation adds the step to a
 * distance, moves on to later stretches while the distance overflows, and stores the point
 * reached. The getters then read that point and the current stretch's direction and angle.
 */
using UnityEngine;

public class CheckPointsMain : MonoBehaviour {

	public static CheckPointsMain instance;
	public Transform[] _CheckPoints;

	private int _CurrentIndex;
	private Vector2 _CurrentMidPoint;

	void Awake(){
		instance = this;
	}

	// The current stretch, from checkpoint _CurrentIndex to the next, in the x-z plane.
	private Vector3 getStretch(){
		Vector3 stretch = _CheckPoints[_CurrentIndex + 1].position - _CheckPoints[_CurrentIndex].position;
		stretch.y = 0;
		return stretch;
	}

	public float SetNextMidPointandRotation(float distance, float forwardSpeed){
		distance += forwardSpeed;
		float length = getStretch().magnitude;
		// Example with stretches of 2100 and 3000: distance 2090 plus speed 20 gives 2110. That
		// passes 2100, so the index moves to 1, the loop stops at the last stretch, and 10 is
		// returned as the distance from checkpoint 1.
		while(_CurrentIndex < _CheckPoints.Length - 2 && distance > length){
			distance -= length;
			_CurrentIndex++;
			length = getStretch().magnitude;
		}
		// At the end of the last stretch the runner stays there.
		distance = Mathf.Min(distance, length);

		Vector3 point = _CheckPoints[_CurrentIndex].position + getStretch() * (distance / length);
		_CurrentMidPoint = new Vector2(point.x, point.z);
		return distance;
	}

	public Vector2 getCurrentMidPoint(){
		return _CurrentMidPoint;
	}

	public Vector3 getCurrentDirection(){
		Vector3 stretch = getStretch();
		return stretch / stretch.magnitude;
	}

	public float getCurrentAngle(){
		Vector3 stretch = getStretch();
		return Mathf.Atan2(stretch.z, stretch.x) * Mathf.Rad2Deg;
	}
}

/*
 * Turns a press-and-drag into one of four moves, or Null.
 */
using UnityEngine;

public class SwipeControls : MonoBehaviour {

	public enum SwipeDirection { Null, Jump, Duck, Left, Right }

	public float _MinSwipeDistance = 50f;

	private Vector3 _StartPosition;
	private bool _IsSwiping;

	// A drag past the minimum distance is reported once per touch, by its larger axis.
	public SwipeDirection getSwipeDirection(){
		if(Input.GetMouseButtonDown(0)){
			_IsSwiping = true;
			_StartPosition = Input.mousePosition;
		}
		if(!_IsSwiping || !Input.GetMouseButton(0))
			return SwipeDirection.Null;

		Vector3 drag = Input.mousePosition - _StartPosition;
		if(Mathf.Abs(drag.x) < _MinSwipeDistance && Mathf.Abs(drag.y) < _MinSwipeDistance)
			return SwipeDirection.Null;

		_IsSwiping = false;
		// A drag of (30, -80) passes the minimum on y and is reported as Duck. A tie such as (60,
		// 60) falls to the y axis and is reported as Jump.
		if(Mathf.Abs(drag.x) > Mathf.Abs(drag.y))
			return drag.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
		return drag.y > 0 ? SwipeDirection.Jump : SwipeDirection.Duck;
	}
}

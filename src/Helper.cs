/*
 * Returns a copy of a vector with only its y replaced.
 */
using UnityEngine;

public static class Helper {

	public static Vector3 SetTranformY(Vector3 vector, float y){
		vector.y = y;
		return vector;
	}
}

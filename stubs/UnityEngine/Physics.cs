// Stand-in for the Unity engine, not the engine: layer masks, box colliders and Physics.Linecast.
namespace UnityEngine {
	public struct LayerMask {
		public int value;

		public static implicit operator int(LayerMask mask){ return mask.value; }
		public static implicit operator LayerMask(int value){ return new LayerMask { value = value }; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public class Collider : Component {
	}

	// An axis-aligned box of the given size around its object's position plus center.
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics {
		// Of the boxes on active objects whose layer is in the mask, the nearest one that the
		// segment enters from outside gives the hit.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask){
			hitInfo = default(RaycastHit);
			float nearest = float.MaxValue;
			foreach(BoxCollider box in Object.FindObjectsOfType<BoxCollider>()){
				if(!box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
				float enter = 0, exit = 1;
				int axis = -1;
				for(int i = 0; i < 3 && enter <= exit; i++){
					float d = end[i] - start[i];
					if(d == 0){
						if(start[i] < min[i] || start[i] > max[i]) exit = -1;
						continue;
					}
					float a = (min[i] - start[i]) / d, b = (max[i] - start[i]) / d;
					if(a > b){ float swap = a; a = b; b = swap; }
					if(a > enter){ enter = a; axis = i; }
					exit = Mathf.Min(exit, b);
				}
				if(axis < 0 || enter > exit || enter >= nearest) continue;
				nearest = enter;
				float side = end[axis] > start[axis] ? -1 : 1;
				hitInfo = new RaycastHit {
					point = start + (end - start) * enter,
					normal = new Vector3(axis == 0 ? side : 0, axis == 1 ? side : 0, axis == 2 ? side : 0),
					collider = box
				};
			}
			return hitInfo.collider != null;
		}
	}
}

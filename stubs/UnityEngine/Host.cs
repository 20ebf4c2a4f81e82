// Stand-in for the Unity engine, not the engine: the frame loop (the stand-in's own class, not
// engine API), time and input. The example and the tests drive it as the engine would.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		private static int frames;

		public static void NewScene(){
			objects.Clear();
			routines.Clear();
			frames = 0;
			Time.time = 0;
			Input.acceleration = Vector3.zero;
			Input.held = Input.wasHeld = false;
		}

		// Start before a behaviour's first frame, then Update and FixedUpdate; then time advances,
		// due coroutines resume and animations advance.
		public static void Frame(){
			foreach(MonoBehaviour behaviour in Behaviours().Where(b => !b.started)){
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach(MonoBehaviour behaviour in Behaviours()) behaviour.Call("Update");
			foreach(MonoBehaviour behaviour in Behaviours()) behaviour.Call("FixedUpdate");
			Time.time = ++frames * Time.fixedDeltaTime;
			foreach(Routine routine in routines.ToArray())
				if(routine.due <= Time.time) routine.Step();
			routines.RemoveAll(routine => routine.done);
			foreach(Animation animation in Object.FindObjectsOfType<Animation>()) animation.Advance(Time.deltaTime);
			Input.wasHeld = Input.held;
		}

		public static void Run(float seconds){
			for(int i = Mathf.RoundToInt(seconds / Time.fixedDeltaTime); i > 0; i--) Frame();
		}

		// A touch: held down or not, at a screen position.
		public static void Pointer(bool held, Vector3 position){
			Input.held = held;
			Input.mousePosition = position;
		}

		internal static IEnumerable<Component> Components(){
			return objects.SelectMany(o => o.components);
		}

		private static MonoBehaviour[] Behaviours(){
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float deltaTime { get { return fixedDeltaTime; } }
	}

	public static class Input {
		public static Vector3 acceleration;
		public static Vector3 mousePosition;
		internal static bool held, wasHeld;

		public static bool GetMouseButton(int button){
			return held;
		}

		public static bool GetMouseButtonDown(int button){
			return held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button){
			return !held && wasHeld;
		}
	}
}

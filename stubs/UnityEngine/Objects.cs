// Stand-in for the Unity engine, not the engine: objects, components, the transform tree and
// coroutines, only as far as the project's scripts call them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// The copy takes the name, layer and position; components and children are not copied.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.layer = original.layer;
			copy.transform.position = position;
			return copy;
		}

		public static T[] FindObjectsOfType<T>(){
			return Host.Components().OfType<T>().ToArray();
		}
	}

	public class GameObject : Object {
		public int layer;
		public bool activeSelf = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			T component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Call("Awake");
			return component;
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>(){
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		// The object itself first, then its children depth-first.
		public T[] GetComponentsInChildren<T>(){
			return Tree().SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		private IEnumerable<GameObject> Tree(){
			return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));
		}

		public static GameObject Find(string name){
			return Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>(){
			return gameObject.GetComponent<T>();
		}
	}

	// A child's position is its parent's position plus its localPosition; rotation and scale
	// are kept, not applied.
	public class Transform : Component {
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 up = new Vector3(0, 1, 0);

		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform Find(string path){
			Transform found = this;
			foreach(string name in path.Split('/'))
				found = found?.children.FirstOrDefault(child => child.gameObject.name == name);
			return found;
		}

		public void Translate(Vector3 translation){
			position += translation;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call(string method){
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
		}

		// Runs up to the first yield; the frame loop resumes it when it is due.
		public void StartCoroutine(IEnumerator routine){
			StartCoroutine(routine, null);
		}

		public void StartCoroutine(string methodName, object value){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, new[] { value }), methodName);
		}

		private void StartCoroutine(IEnumerator routine, string methodName){
			Routine running = new Routine { owner = this, body = routine, method = methodName };
			Host.routines.Add(running);
			running.Step();
		}

		// As in the engine, stops only the coroutines started by that name.
		public void StopCoroutine(string methodName){
			foreach(Routine routine in Host.routines)
				if(routine.owner == this && routine.method == methodName) routine.done = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	internal class Routine {
		public MonoBehaviour owner;
		public IEnumerator body;
		public float due;
		public bool done;
		// The method's name when started by name, else null.
		public string method;

		public void Step(){
			if(done || !body.MoveNext())
				done = true;
			else
				due = Time.time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
		}
	}
}

// Stand-in for the Unity engine, not the engine: animation, animator, sound, sprites, saved data
// and the UI components that the scripts call.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState {
		public string name;
		public float speed = 1;
		public float length = 1;
		public float time;
		public bool enabled;
	}

	// Clips by name, each 1 s long at speed 1 unless the scene sets another length; a clip plays
	// until it has run its length.
	public class Animation : Component, IEnumerable {
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private readonly Queue<string> queued = new Queue<string>();

		public AnimationState this[string name] {
			get {
				if(!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public void Play(string name){
			foreach(AnimationState state in states.Values) state.enabled = false;
			this[name].enabled = true;
		}

		/// <summary>
		/// This stub switches clips at once and ignores fadeLength, unlike Unity, which blends over
		/// that many seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength = 0.3f){
			Play(name);
		}

		/// <summary>
		/// This stub ignores fadeLength and mode and starts the clip only once no clip is playing,
		/// unlike Unity, where PlayNow starts it at once.
		/// </summary>
		public void CrossFadeQueued(string name, float fadeLength, QueueMode mode){
			queued.Enqueue(name);
		}

		public void Stop(string name){
			this[name].enabled = false;
			this[name].time = 0;
		}

		public void Rewind(){
			foreach(AnimationState state in states.Values) state.time = 0;
		}

		public void Rewind(string name){
			this[name].time = 0;
		}

		public bool IsPlaying(string name){
			return states.TryGetValue(name, out AnimationState state) && state.enabled;
		}

		public IEnumerator GetEnumerator(){
			return states.Values.GetEnumerator();
		}

		internal void Advance(float deltaTime){
			foreach(AnimationState state in states.Values.Where(s => s.enabled)){
				state.time += deltaTime * state.speed;
				if(state.time >= state.length) Stop(state.name);
			}
			if(queued.Count > 0 && !states.Values.Any(s => s.enabled)) Play(queued.Dequeue());
		}
	}

	public class Animator : Component {
		public float speed = 1;
		// The stand-in's own: the state last played.
		public string state;

		public void Play(string stateName){
			state = stateName;
		}

		public void Rebind(){
			state = null;
			speed = 1;
		}
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play(){
			isPlaying = true;
		}

		public void Stop(){
			isPlaying = false;
		}
	}

	public class Sprite : Object {
	}

	// Kept as key=value lines in PlayerPrefs.txt in the working directory.
	public static class PlayerPrefs {
		private const string path = "PlayerPrefs.txt";
		private static readonly Dictionary<string, int> values = File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0){
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value){
			values[key] = value;
		}

		public static void Save(){
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static void DeleteAll(){
			values.Clear();
			File.Delete(path);
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
	}

	public class InputField : Component {
	}
}

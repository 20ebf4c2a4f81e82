using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part: builds the scene, then runs typed commands (frames, swipes, tilt,
// calls and fields set as a button, a trigger or another script would) and prints the state.
public static class Program {

	public static void Main(){
		Scene.Build();
		string line;
		while((line = Console.ReadLine()) != null){
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length == 0) continue;
			try {
				Run(words);
			}
			catch(Exception e){
				// Reflection wraps an exception thrown inside an invoked method in a
				// TargetInvocationException, so the inner message is the one shown.
				Console.WriteLine("error: " + line + ": " + (e.InnerException ?? e).Message);
				continue;
			}
			Console.WriteLine(RunnerState());
			Console.WriteLine(StoreState());
		}
	}

	private static void Run(string[] words){
		switch(words[0]){
			case "wait":
				// For example, wait 1 runs Mathf.RoundToInt(1 / 0.02) = 50 frames, and a time of
				// 0.01 s or less rounds to zero frames.
				Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "swipe":
				Swipe(words[1]);
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0);
				break;
			case "call":
			case "set":
				string[] member = words[1].Split('.');
				Type type = typeof(PlayerControler).Assembly.GetType(member[0]) ?? throw new ArgumentException("no class " + member[0]);
				object target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(component => component.GetType() == type);
				if(words[0] == "set"){
					FieldInfo field = type.GetField(member[1]) ?? throw new ArgumentException("no field " + words[1]);
					field.SetValue(target, Parse(words[2], field.FieldType));
				}
				else {
					MethodInfo method = type.GetMethod(member[1]) ?? throw new ArgumentException("no method " + words[1]);
					// Only a first parameter is ever filled, so a call with no argument passes
					// null and works only on a method that takes none.
					method.Invoke(target, words.Length > 2 ? new[] { Parse(words[2], method.GetParameters()[0].ParameterType) } : null);
				}
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	private static object Parse(string text, Type type){
		// Enums parse by member name, as in set ObstacleScript._Action Down. Other types go
		// through Convert with the invariant culture, so 0.5 reads the same on any machine.
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	// A drag over three frames: down, moved, released.
	public static void Swipe(string direction){
		// The 100-pixel drag is twice SwipeControls' default minimum of 50, so the second frame
		// already sees a full swipe.
		Vector3 start = new Vector3(200, 200, 0);
		Vector3 end = start + (direction == "up" ? new Vector3(0, 100, 0) : direction == "down" ? new Vector3(0, -100, 0)
			: direction == "left" ? new Vector3(-100, 0, 0) : direction == "right" ? new Vector3(100, 0, 0)
			: throw new ArgumentException("no direction " + direction));
		Host.Pointer(true, start);
		Host.Frame();
		Host.Pointer(true, end);
		Host.Frame();
		// The release frame sets Input's last-held state to false, so the next swipe's first frame
		// counts as a fresh press.
		Host.Pointer(false, end);
		Host.Frame();
	}

	private static string RunnerState(){
		PlayerControler runner = PlayerControler.instance;
		TutorialManager tuto = TutorialManager.instance;
		Animation animation = runner.transform.Find("PlayerRotation/PlayerAni/Prisoner").GetComponent<Animation>();
		string clips = string.Join(",", animation.Cast<AnimationState>().Where(state => state.enabled).Select(state => state.name));
		string hints = string.Join(",", new[] { tuto._Up, tuto._Down, tuto._Left, tuto._Right, tuto._Turn }.Where(hint => hint.activeSelf).Select(hint => hint.name));
		string sounds = string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(sound => sound.isPlaying).Select(sound => sound.gameObject.name));
		return string.Format(CultureInfo.InvariantCulture,
			"runner: time {0:0.00} position {1} speed {2:0.#} inAir {3} clip {4} evicted {5} dead {6} flying {7} invincible {8} shielded {9} hints {10} sounds {11}",
			Time.time, runner.transform.position, runner.fCurrentWalkSpeed, runner.isInAir(), clips, runner._IsEvict,
			GameController.instance._GameState._IsDie, runner._IsFly, runner._IsUndie, runner._IsDefence, hints, sounds);
	}

	private static string StoreState(){
		AbilitiesController abilities = AbilitiesController.instance;
		// One level/price pair per ability, paired by index, so _ListTextPrice needs at least as
		// many entries as Data._ValueAbilities (three each in Scene).
		string levels = string.Join(" ", Data._ValueAbilities.Select((level, i) => level + "/" + abilities._ListTextPrice[i].text));
		string flags = string.Join("", abilities._listImgBtnNew.Select(badge => badge.activeSelf ? "1" : "0"));
		return "store: coins " + GameObject.Find("PanelStoreState").GetComponent<Text>().text + " levels/prices " + levels
			+ " badge " + (abilities._imgNew[0].activeSelf ? abilities._lbNew[0].text : "-") + " new " + flags;
	}
}

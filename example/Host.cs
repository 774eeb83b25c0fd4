// Plays the engine's part for the scripts in src/: loads the scene, runs frames at 60 a second
// and reads commands, one a line, on standard input (see README.md). It is not the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene as a list of objects, fills each script's public fields from it, and runs
/// frames when a command asks for them; Load runs again whenever a script asks for a level.
/// </summary>
public class Host
{
	// Objects on at the start; all others wait switched off until a script switches them on.
	private static readonly string[] OnAtStart = { "Title", "Ground", "Feet", "FirstTalk", "Beter", "BeterAuge1", "BeterAuge2", "Apple", "Banana", "BananaGround", "Grass", "KingMelon1" };

	// Fields whose object has another name than the field.
	private static readonly Dictionary<string, string> ObjectOf = new Dictionary<string, string>
	{
		{ "KingMelonInsultsObject", "KingMelon" }, { "PlayerObject", "Kiwi" }, { "CutsceneObject", "Final" },
		{ "Enemy", "Banana" }, { "PCCOntrols", "PCControls" }, { "Target", "Kiwi" },
	};

	/// <summary>
	/// The scene in the order objects were added; Find, Each and Show all read it. ValueOf appends
	/// to it while Load fills fields, which is why Load walks a copy.
	/// </summary>
	private List<GameObject> Objects;

	/// <summary>
	/// Scripts whose Start has run. Each adds a script on Start and calls any other method only on
	/// scripts already in this set.
	/// </summary>
	private HashSet<Component> started;

	/// <summary>
	/// Keys from press commands, which last one frame: Frames merges them into that frame's keys
	/// and then empties the set.
	/// </summary>
	private HashSet<KeyCode> pressed = new HashSet<KeyCode>();

	/// <summary>
	/// Keys from hold, kept in every frame's keys until release removes them.
	/// </summary>
	private HashSet<KeyCode> holding = new HashSet<KeyCode>();

	/// <summary>
	/// Frames run since the host was made. Load never resets it, so time goes on across level
	/// loads.
	/// </summary>
	private int frame;

	public Host()
	{
		// The scene is built before the constructor returns, so Find and Script work before any
		// command has run.
		this.Load();
	}

	public static void Main()
	{
		Host host = new Host();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A missing word, an unknown key or object, or a number that won't parse is reported
			// and the loop goes on. An exception thrown inside a script reaches here wrapped by
			// Invoke in TargetInvocationException, is not caught, and ends the program.
			try
			{
				host.Run(line);
			}
			catch (Exception e) when (!(e is TargetInvocationException))
			{
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
	}

	private void Load()
	{
		// A new list and a new set on each load, so after a level load the old objects are gone
		// and every script starts again.
		this.Objects = new List<GameObject>();
		this.started = new HashSet<Component>();
		this.Add("Title", typeof(GameStartScript));
		this.Add("KingMelon", typeof(KingMelonInsults));
		this.Add("Kiwi", typeof(KiwiScript), typeof(Rigidbody), typeof(Animation)).tag = "Player";
		this.Add("Ground").tag = "ground";
		this.Add("Feet", typeof(FootstepScript), typeof(Groundchecker));
		this.Add("FirstTalk", typeof(FirstCutscene));
		this.Add("Beter", typeof(DialougeScript));
		this.Add("BeterAuge1", typeof(LookAtTarget), typeof(Blinzelscript), typeof(Renderer));
		this.Add("BeterAuge2", typeof(LookAtTarget), typeof(Blinzelscript), typeof(Renderer));
		this.Add("Apple", typeof(AppleScript)).transform.position = new Vector3(0f, 12f, 0f);
		this.Add("Final", typeof(FinalCutscene));
		this.Add("Banana", typeof(BananeScript));
		this.Add("BananaGround", typeof(BananenGroundTrigger));
		this.Add("Grass", typeof(GrassScript));
		this.Add("PressE", typeof(GUIText));
		// Walks a copy because ValueOf may add objects. Objects added during this loop are not in
		// the copy, so their own scripts get no fields filled.
		foreach (GameObject go in this.Objects.ToArray())
		{
			foreach (Component script in go.GetComponents(typeof(MonoBehaviour)))
			{
				foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object value = this.ValueOf(field, go);
					// A null value leaves the field as the script's constructor set it.
					if (value != null)
					{
						field.SetValue(script, value);
					}
				}
			}
		}
		// ValueOf never fills numbers, so these three values are set by hand after the filling.
		this.Script<DialougeScript>("Beter").GoalShowSetting = 2f;
		this.Script<FinalCutscene>("Final").SpeakingSteps = 1;
		this.Script<KiwiScript>("Kiwi").OnGround = 1;
		// Every object starts off, and switching one on prints a line. Find throws if a name here
		// was neither added above nor created while fields were filled.
		foreach (string name in OnAtStart)
		{
			this.Find(name).active = true;
		}
	}

	public T Script<T>(string name) where T : Component
	{
		// A missing component gives null; the cast throws only if the type does not match.
		return (T)this.Find(name).GetComponent(typeof(T));
	}

	public GameObject Find(string name)
	{
		// The first object with that name wins. An unknown name throws ArgumentException, which
		// Main reports as a bad command.
		return this.Objects.Find(go => go.name == name) ?? throw new ArgumentException("no object " + name);
	}

	private GameObject Add(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Every object gets a Collider, so a contact command can pass the touching object's
		// collider to trigger methods.
		go.AddComponent(typeof(Collider));
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		this.Objects.Add(go);
		return go;
	}

	// What the scene holds for a script's field: the object of that name, or the part of it that
	// the field's type asks for; a placeholder sentence for each line; a style for each talk.
	private object ValueOf(FieldInfo field, GameObject owner)
	{
		Type type = field.FieldType;
		if (type == typeof(string))
		{
			return field.Name.StartsWith("String") ? owner.name + " line " + field.Name.Substring(6) + "." : null;
		}
		if (type == typeof(GUIStyle))
		{
			return new GUIStyle();
		}
		// For example, PlayerObject names Kiwi; a field not in ObjectOf names the object with its
		// own name.
		string name = ObjectOf.TryGetValue(field.Name, out string other) ? other : field.Name;
		if (type == typeof(Texture))
		{
			return new Texture { name = name };
		}
		// Numbers, flags and vectors give null, so the script keeps its own value.
		if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
		{
			return null;
		}
		// An object is made the first time a field names it and is reused for later fields. It is
		// added switched off, like every other object.
		GameObject go = this.Objects.Find(o => o.name == name) ?? this.Add(name);
		// An existing component is reused; otherwise one is added. The added component takes the
		// object's name, so an AudioSource field on object X prints "X plays".
		return type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
	}

	public void Run(string line)
	{
		// An empty line gives no words and does nothing; a missing second word throws
		// IndexOutOfRangeException.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "":
				break;
			case "wait":
				// Prints only the boxes from the last frame, because each frame clears them before
				// OnGUI.
				this.Frames(Seconds(words[1]), null);
				foreach (string box in GUI.Boxes)
				{
					Console.WriteLine(box);
				}
				break;
			case "press":
				this.pressed.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "hold":
				this.holding.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "release":
				this.holding.Remove(Enum.Parse<KeyCode>(words[1]));
				break;
			case "stay":
				// Without a time the contact lasts one frame; "stay Apple Kiwi 0.1" gives six
				// frames of Kiwi touching Apple.
				this.Frames(words.Length > 3 ? Seconds(words[3]) : 1, new[] { this.Find(words[1]), this.Find(words[2]) }, "OnTriggerStay", "OnCollisionStay");
				break;
			case "enter":
			case "leave":
				this.Frames(1, new[] { this.Find(words[1]), this.Find(words[2]) }, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
				break;
			case "show":
				this.Show(this.Find(words[1]));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
	}

	private static int Seconds(string seconds)
	{
		// Rounds to whole frames at 60 a second, so 0.1 gives 6 and 2.5 gives 150. The decimal
		// point is "." in every culture.
		return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60f);
	}

	// Runs frames; with a contact, B (contact[1]) touches A (contact[0]) in each of them.
	private void Frames(int count, GameObject[] contact, params string[] contactMethods)
	{
		for (int n = 0; n < count; n++)
		{
			// Time comes from the frame count, not from adding up deltaTime, so it does not drift:
			// frame 60 is 1.0.
			Time.time = this.frame / 60f;
			Time.deltaTime = 1f / 60f;
			HashSet<KeyCode> keys = new HashSet<KeyCode>(this.holding);
			keys.UnionWith(this.pressed);
			this.pressed.Clear();
			// Down is computed before Held is replaced, so it holds the keys that were not down in
			// the previous frame. A key held across frames counts as going down only once.
			Input.Down = new HashSet<KeyCode>(keys);
			Input.Down.ExceptWith(Input.Held);
			Input.Held = keys;
			// Start runs every frame but reaches only scripts not yet started. An object switched
			// on later therefore starts in its first frame on, before its contact, Update and
			// OnGUI calls.
			this.Each("Start", null, null);
			foreach (string method in contactMethods)
			{
				// Collision methods get a Collision naming B; trigger methods get B's collider.
				// Only A's scripts are called.
				object with = method.StartsWith("OnCollision") ? new Collision { gameObject = contact[1] } : contact[1].GetComponent(typeof(Collider));
				this.Each(method, with, contact[0]);
			}
			this.Each("Update", null, null);
			GUI.Boxes.Clear();
			this.Each("OnGUI", null, null);
			// An object destroyed in this frame still gets the rest of this frame's calls and
			// leaves the scene here.
			this.Objects.RemoveAll(go => UnityEngine.Object.Destroyed.Contains(go));
			UnityEngine.Object.Destroyed.Clear();
			this.frame++;
			// The scene is rebuilt after the frame, and any frames still left in the command run
			// in the new scene.
			if (Application.isLoadingLevel)
			{
				Application.isLoadingLevel = false;
				this.Load();
			}
		}
	}

	// Calls a method on each enabled script of each object that is on (of one object, when
	// given); Start once for each script, and the rest only after it.
	private void Each(string method, object argument, GameObject only)
	{
		foreach (GameObject go in only != null ? new[] { only } : this.Objects.ToArray())
		{
			foreach (MonoBehaviour script in go.GetComponents(typeof(MonoBehaviour)))
			{
				// The short circuit matters: an object that is off or a script that is disabled is
				// never added to started, so it starts once it is on. On Start, Add returns true
				// only the first time.
				if (go.active && script.enabled && (method == "Start" ? this.started.Add(script) : this.started.Contains(script)))
				{
					// GetMethod finds public methods only; a script without the method is skipped.
					MethodInfo called = script.GetType().GetMethod(method);
					// Methods without parameters are called with no arguments; any other gets the
					// single argument.
					called?.Invoke(script, called.GetParameters().Length == 0 ? null : new[] { argument });
				}
			}
		}
	}

	private void Show(GameObject go)
	{
		Console.WriteLine(go.name + " at " + go.transform.position + (go.active ? ", on" : ", off"));
		foreach (Component part in go.GetComponents(typeof(Component)))
		{
			// Skips the transform because its position is already printed on the first line.
			if (part == go.transform)
			{
				continue;
			}
			Console.WriteLine("  " + part.GetType().Name + (part is Behaviour b && !b.enabled ? " (disabled)" : ""));
			foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				object value = field.GetValue(part);
				// Engine objects print by name and strings print in quotes. Other values print in
				// invariant culture, so a velocity shows as (0, 0, 0) and a float as 0.8.
				string text = value is UnityEngine.Object o ? o.name : value is string s ? "\"" + s + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture);
				Console.WriteLine("    " + field.Name + " = " + (value == null ? "null" : text));
			}
		}
	}
}

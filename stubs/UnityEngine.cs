// Stand-in for the game engine's scripting API (UnityEngine), which no registry serves here.
// It holds only the members the scripts in src/ and the example host call. It draws and plays
// nothing: as the screen and the speaker it prints, with the time, one line for each change a
// player would see or hear. The host (example/) sets the time and keys and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum KeyCode { Return, Space, E, W, A, S, D, Mouse0 }

	public class Object
	{
		public string name;

		// Objects destroyed this frame; the host takes them out of the scene at the frame's end.
		public static List<Object> Destroyed = new List<Object>();

		public static void Destroy(Object obj)
		{
			Debug.Say(obj.name + " destroyed");
			Destroyed.Add(obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return this.gameObject.transform; } }

		public string tag { get { return this.gameObject.tag; } }

		public bool active { get { return this.gameObject.active; } set { this.gameObject.active = value; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";

		public Transform transform;

		private bool on;

		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.transform = (Transform)this.AddComponent(typeof(Transform));
		}

		public bool active
		{
			get { return this.on; }
			set
			{
				if (this.on != value)
				{
					Debug.Say(this.name + (value ? " on" : " off"));
				}
				this.on = value;
			}
		}

		public GameObject gameObject { get { return this; } }

		public Renderer renderer { get { return (Renderer)this.GetComponent(typeof(Renderer)); } }

		public Rigidbody rigidbody { get { return (Rigidbody)this.GetComponent(typeof(Rigidbody)); } }

		public Animation animation { get { return (Animation)this.GetComponent(typeof(Animation)); } }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.name = this.name;
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return this.components.Find(type.IsInstanceOfType);
		}

		public Component[] GetComponents(Type type)
		{
			return this.components.FindAll(type.IsInstanceOfType).ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation;

		private Transform lookTarget;

		// The stand-in has no parents and no rotation math: local is world, and up is world up.
		public Vector3 localPosition { get { return this.position; } }

		public Vector3 up { get { return Vector3.up; } }

		public void LookAt(Transform target)
		{
			if (target != this.lookTarget)
			{
				Debug.Say(this.name + " looks at " + target.name);
			}
			this.lookTarget = target;
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", this.x, this.y, this.z);
		}
	}

	public struct Vector2
	{
		public float x;

		public float y;

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", this.x, this.y);
		}
	}

	public struct Quaternion
	{
	}

	public struct Rect
	{
		public float x;

		public float y;

		public float width;

		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Time
	{
		public static float time;

		public static float deltaTime;
	}

	public static class Input
	{
		// Set by the host each frame: the keys down, and those that went down this frame.
		public static HashSet<KeyCode> Held = new HashSet<KeyCode>();

		public static HashSet<KeyCode> Down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return Held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Down.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width = 1280;

		public static int height = 720;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// The upper bound is left out for whole numbers.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Say("log: " + message);
		}

		internal static void Say(string text)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,7:0.00} {1}", Time.time, text));
		}
	}

	public static class Application
	{
		public static int loadedLevel;

		// Set by LoadLevel; the host loads the scene anew at the frame's end.
		public static bool isLoadingLevel;

		public static void LoadLevel(int index)
		{
			Debug.Say("level " + index + " loaded");
			loadedLevel = index;
			isLoadingLevel = true;
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		// The text of each box drawn this frame, at its height on the screen; the host clears it.
		public static List<string> Boxes = new List<string>();

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Boxes.Add(string.Format(CultureInfo.InvariantCulture, "box at y {0:0.#}: {1}", position.y, text));
		}
	}

	public class GUITexture : Behaviour
	{
	}

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			Debug.Say(this.name + " plays");
		}

		public void Stop()
		{
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		private Texture texture;

		public Texture mainTexture
		{
			get { return this.texture; }
			set
			{
				if (value != this.texture)
				{
					Debug.Say(this.name + " shows " + value.name);
				}
				this.texture = value;
			}
		}
	}

	public class Renderer : Component
	{
		private Material shared;

		public Material material { get { return this.shared ?? (this.shared = new Material { name = this.name }); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Animation : Behaviour
	{
		private string clip;

		public void CrossFade(string animation)
		{
			if (animation != this.clip)
			{
				Debug.Say(this.name + " cross-fades to " + animation);
			}
			this.clip = animation;
		}
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}

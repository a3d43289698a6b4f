// Stand-in for the Unity engine (UnityEngine.dll), which is not rebuilt: the objects, components and values
// that src/ uses, each doing its plain work over the stand-in scene kept by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.Destroy(obj, t);
		}

		/// <summary>
		/// The copy is always active here, unlike Unity, which keeps the original's active state.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.components.Add(component.CopyTo(copy));
			copy.transform.position = position;
			foreach (Component component in copy.components.ToList())
				Engine.Send(component, "Awake");
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			// Awake is sent even to a component on an inactive object, unlike Unity, which waits
			// until the object is active.
			Engine.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		// No hierarchy: an object's children are its own components.
		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public string tag { get { return gameObject.tag; } }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)method.Invoke(this, null));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	// Rotation is always the identity, so local and world directions agree.
	public class Transform : Component
	{
		public Vector3 position;

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}
	}

	// Keeps its values; forces change the velocities over one frame step, and nothing moves the body.
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag;
		public bool useGravity = true, freezeRotation;

		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (Engine.step / mass);
		}

		public void AddTorque(Vector3 torque)
		{
			angularVelocity = angularVelocity + torque * (Engine.step / mass);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;

		// The clips are blank placeholders with no length: a sound is over as soon as it starts.
		public bool isPlaying { get { return false; } }

		public void Play()
		{
			if (!AudioListener.pause && clip != null)
				Console.WriteLine("sound: " + clip.name);
		}
	}

	public class AudioClip : Object { }

	public class AudioListener
	{
		public static bool pause;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Mathf
	{
		public static float PingPong(float t, float length)
		{
			return length - Math.Abs(t % (length * 2) - length);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// Only two keys exist here, unlike Unity's full key set, so the host's key commands accept
	/// only these names.
	/// </summary>
	public enum KeyCode { Escape, M }

	public enum RuntimePlatform { LinuxPlayer, Android }
}

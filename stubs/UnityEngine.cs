// Stand-in for the Unity engine's object model (UnityEngine): game objects, components, scripts with
// their lifecycle messages, coroutines and trigger events, written from what src/ calls. Unity is a
// whole engine and is not rebuilt; Engine is the frame loop that the host program drives in its place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a game object and its components (not its children) at a position, as a root.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject (source.name + "(Clone)");
			copy.SetActive (false);
			copy.tag = source.tag;
			copy.spawned = true;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					copy.Attach (component.Copy ());
				}
			}
			copy.SetActive (source.activeSelf);
			return copy;
		}

		/// <summary>
		/// The object goes at the end of the frame, with its children; one already gone is left alone.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject doomed && !doomed.destroyed)
			{
				Engine.doomed.Add (doomed);
			}
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool spawned { get; internal set; }
		internal bool destroyed;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			bool before = activeInHierarchy;
			activeSelf = value;
			Changed (before);
		}

		public T GetComponent<T> ()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			return Attach ((Component)Activator.CreateInstance (type));
		}

		/// <summary>
		/// Calls the named method, private ones included, on every script of the object.
		/// </summary>
		public void SendMessage (string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray ())
			{
				received |= component is MonoBehaviour script && Engine.Send (script, methodName);
			}
			if (!received)
			{
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			if (component is MonoBehaviour script && activeInHierarchy)
			{
				Engine.Wake (script);
			}
			return component;
		}

		/// <summary>
		/// Sends OnEnable (after Awake, the first time) or OnDisable down the hierarchy when its
		/// activity changed.
		/// </summary>
		internal void Changed (bool before)
		{
			if (before == activeInHierarchy)
			{
				return;
			}
			foreach (Component component in components.ToArray ())
			{
				if (component is MonoBehaviour script)
				{
					if (before)
					{
						Engine.Send (script, "OnDisable");
					}
					else
					{
						Engine.Wake (script);
					}
				}
			}
			foreach (Transform child in transform.children.ToArray ())
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Changed (before);
				}
			}
		}

		internal void Remove ()
		{
			bool before = activeInHierarchy;
			destroyed = true;
			Changed (before);
			Engine.objects.Remove (this);
			foreach (Transform child in transform.children.ToArray ())
			{
				child.gameObject.Remove ();
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		internal virtual Component Copy ()
		{
			return (Component)MemberwiseClone ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine to its first yield at once; the engine resumes it from then on.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Routine started = new Engine.Routine { owner = this, body = routine };
			if (started.Advance ())
			{
				Engine.routines.Add (started);
			}
		}

		public void StartCoroutine (string methodName)
		{
			Engine.Send (this, methodName);
		}

		internal override Component Copy ()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy ();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform> ();
		private Transform parentTransform;

		/// <summary>
		/// Setting a parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				bool before = gameObject.activeInHierarchy;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = worldPosition;
				rotation = worldRotation;
				gameObject.Changed (before);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint (localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis (angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt (Transform target)
		{
			rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
		}

		private Vector3 TransformPoint (Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale (localScale, point);
			return parent == null ? local : parent.TransformPoint (local);
		}

		private Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 local = Quaternion.Inverse (localRotation) * ((parent == null ? point : parent.InverseTransformPoint (point)) - localPosition);
			return new Vector3 (local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}
	}

	/// <summary>
	/// The stand-in's box trigger, centred on its object; the scene sets its size.
	/// </summary>
	public abstract class Box : Component
	{
		public Vector3 size = Vector3.one;
	}

	/// <summary>
	/// 2D: the box in the x-y plane.
	/// </summary>
	public class Collider2D : Box
	{
	}

	public class Collider : Box
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The frame loop, in a fixed step a frame: input, trigger and mouse-down events, Start, Update,
	/// coroutines, then the objects destroyed during the frame go.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static double now;
		private static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)> ();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double wake;
			public int frame;

			/// <summary>
			/// WaitForSeconds resumes once its game time has passed, any other yield on the next frame.
			/// </summary>
			public bool Advance ()
			{
				if (!body.MoveNext ())
				{
					return false;
				}
				wake = now + (body.Current is WaitForSeconds wait ? wait.seconds : 0f);
				frame = Time.frameCount;
				return true;
			}
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Time.deltaTime); i > 0; i--)
			{
				Step ();
			}
		}

		public static void Step ()
		{
			Time.frameCount++;
			now += Time.deltaTime;
			Input.NextFrame ();
			Triggers<Collider2D> ("OnTriggerEnter2D", "OnTriggerExit2D", false);
			Triggers<Collider> ("OnTriggerEnter", "OnTriggerExit", true);
			foreach (GameObject clicked in Input.GetMouseButtonDown (0) ? objects.ToArray () : new GameObject[0])
			{
				Box box = clicked.GetComponent<Box> ();
				if (box != null && clicked.activeInHierarchy && Under (clicked.transform.position - Input.mousePosition, box.size))
				{
					Message (box, "OnMouseDown", null);
				}
			}
			foreach (MonoBehaviour script in Scripts ())
			{
				if (!script.started && script.gameObject.activeInHierarchy)
				{
					script.started = true;
					Send (script, "Start");
				}
			}
			foreach (MonoBehaviour script in Scripts ())
			{
				if (script.started && script.gameObject.activeInHierarchy)
				{
					Send (script, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray ())
			{
				bool due = routine.frame < Time.frameCount && now >= routine.wake - 1e-6;
				if (!routine.owner.gameObject.activeInHierarchy || due && !routine.Advance ())
				{
					routines.Remove (routine);
				}
			}
			foreach (GameObject gone in doomed.ToArray ())
			{
				if (!gone.destroyed)
				{
					gone.Remove ();
					gone.transform.parent?.children.Remove (gone.transform);
				}
			}
			doomed.Clear ();
		}

		/// <summary>
		/// Calls a message by name, private ones included; one that returns IEnumerator runs as a
		/// coroutine. A message without parameters is called without the argument.
		/// </summary>
		internal static bool Send (MonoBehaviour script, string message, object argument = null)
		{
			if (!methods.TryGetValue ((script.GetType (), message), out MethodInfo method))
			{
				method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods [(script.GetType (), message)] = method;
			}
			if (method == null)
			{
				return false;
			}
			object result = method.Invoke (script, method.GetParameters ().Length == 0 ? null : new[] { argument });
			if (result is IEnumerator routine)
			{
				script.StartCoroutine (routine);
			}
			return true;
		}

		internal static void Wake (MonoBehaviour script)
		{
			if (!script.awoken)
			{
				script.awoken = true;
				Send (script, "Awake");
			}
			Send (script, "OnEnable");
		}

		private static List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject live in objects.ToArray ())
			{
				foreach (Component component in live.components)
				{
					if (component is MonoBehaviour script && live.activeInHierarchy)
					{
						scripts.Add (script);
					}
				}
			}
			return scripts;
		}

		/// <summary>
		/// Two active colliders of one kind that start to overlap each get the enter message with
		/// the other, and the exit message when they stop; 2D boxes ignore z. The boxes are sorted by
		/// their left edge, so each is checked only against those that reach past it.
		/// </summary>
		private static void Triggers<T> (string enter, string exit, bool depth) where T : Box
		{
			List<(T box, Vector3 low, Vector3 high)> boxes = new List<(T, Vector3, Vector3)> ();
			foreach (GameObject live in objects)
			{
				T box = live.GetComponent<T> ();
				if (box != null && live.activeInHierarchy)
				{
					Vector3 centre = live.transform.position;
					boxes.Add ((box, centre - box.size * 0.5f, centre + box.size * 0.5f));
				}
			}
			boxes.Sort ((a, b) => a.low.x.CompareTo (b.low.x));
			HashSet<(Component, Component)> overlapping = new HashSet<(Component, Component)> ();
			for (int i = 0; i < boxes.Count; i++)
			{
				(T box, Vector3 low, Vector3 high) = boxes [i];
				for (int j = i + 1; j < boxes.Count && boxes [j].low.x < high.x; j++)
				{
					(T other, Vector3 otherLow, Vector3 otherHigh) = boxes [j];
					if (otherLow.y < high.y && low.y < otherHigh.y && (!depth || otherLow.z < high.z && low.z < otherHigh.z))
					{
						overlapping.Add ((box, other));
						overlapping.Add ((other, box));
						if (!touching.Contains ((box, other)))
						{
							Message (box, enter, other);
							Message (other, enter, box);
						}
					}
				}
			}
			foreach ((Component first, Component second) in touching)
			{
				if (first is T && !overlapping.Contains ((first, second)) && first.gameObject.activeInHierarchy && second.gameObject.activeInHierarchy)
				{
					Message (first, exit, second);
				}
			}
			touching.RemoveWhere (pair => pair.Item1 is T);
			touching.UnionWith (overlapping);
		}

		private static bool Under (Vector3 distance, Vector3 size)
		{
			return Math.Abs (distance.x) * 2f <= size.x && Math.Abs (distance.y) * 2f <= size.y;
		}

		private static void Message (Component receiver, string message, Component other)
		{
			foreach (Component component in receiver.gameObject.components.ToArray ())
			{
				if (component is MonoBehaviour script)
				{
					Send (script, message, other);
				}
			}
		}
	}
}

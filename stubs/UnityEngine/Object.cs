// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour): the parts the game's scripts call, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && this == null; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }
		public static void Destroy (Object obj, float t) { if (obj != null) Engine.destroyQueue.Add ((obj, Time.time + t)); }
		public static void DontDestroyOnLoad (Object target) { ((target as Component)?.gameObject ?? target as GameObject).transform.root.gameObject.keep = true; }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy (original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent)
		{
			var copy = new GameObject (original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				var clone = (Component)c.MemberwiseClone ();
				clone.gameObject = copy;
				(clone as MonoBehaviour)?.ClearLifecycle ();
				copy.components.Add (clone);
			}
			foreach (Transform child in original.transform.children)
				Copy (child.gameObject, copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool keep;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			Engine.objects.Add (this);
			if (Engine.building)
				Engine.built.Add (this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (value == activeSelf)
				return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !Engine.building)
				Engine.Activate (this, activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour b)
				Engine.Enable (b);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> ()
		{
			return activeInHierarchy ? components.OfType<T> ().Concat (transform.children.SelectMany (t => t.gameObject.GetComponentsInChildren<T> ())).ToArray () : new T[0];
		}

		public bool CompareTag (string value) { return tag == value; }

		public void SendMessage (string methodName, object value = null)
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
					Engine.Call (b, methodName, value);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public bool CompareTag (string value) { return gameObject.CompareTag (value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;
		internal List<Coroutine> coroutines = new List<Coroutine> ();

		internal void ClearLifecycle ()
		{
			awoken = started = on = false;
			coroutines = new List<Coroutine> ();
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			coroutines.Add (c);
			c.Step ();
			return c;
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		double resumeAt;
		int steppedFrame;

		internal bool Due { get { return Engine.frame > steppedFrame && Time.exactTime >= resumeAt - 1e-9; } }

		internal void Step ()
		{
			steppedFrame = Engine.frame;
			if (!routine.MoveNext ()) {
				owner.coroutines.Remove (this);
				return;
			}
			resumeAt = routine.Current is WaitForSeconds w ? Time.exactTime + w.seconds : 0;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}

// Stand-in for Unity's UI package (UnityEngine.UI) and UnityEvent: plain components that hold
// what the scripts set; the host clicks buttons and types into input fields.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void Invoke () { foreach (UnityAction call in listeners.ToArray ()) call (); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
	public class InputField : Component { public string text = ""; }

	public class Image : Component
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Math.Clamp (value, 0f, 1f); } }
	}

	public class Button : Component
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}

namespace UnityEngine.AI
{
	/// <summary>Walks its transform straight toward the destination at speed units a second.</summary>
	public class NavMeshAgent : MonoBehaviour
	{
		Vector3? destination;
		public float speed = 3.5f;
		public bool updatePosition = true, updateRotation = true;

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			return true;
		}

		public Vector3 desiredVelocity {
			get {
				Vector3 toGo = destination.HasValue ? destination.Value - transform.position : Vector3.zero;
				return toGo.magnitude < 1e-4f ? Vector3.zero : toGo / toGo.magnitude * speed;
			}
		}

		void Update ()
		{
			if (!updatePosition || !destination.HasValue)
				return;
			Vector3 toGo = destination.Value - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = toGo.magnitude <= step ? destination.Value : transform.position + toGo / toGo.magnitude * step;
		}
	}
}

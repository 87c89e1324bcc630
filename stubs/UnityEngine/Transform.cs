// Stand-in for Unity's Transform and the vector maths the scripts use. Rotations are kept as
// given and are not composed through parents; positions and scales are.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Transform Find (string n) { return children.Find (t => t.name == n); }

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Divide (value - parent.position, parent.lossyScale); }
		}

		public void SetParent (Transform newParent)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
			position = worldPosition;
			localScale = newParent == null ? worldScale : Vector3.Divide (worldScale, newParent.lossyScale);
		}

		// Only world space is asked for, so the translation is added as it is.
		public void Translate (Vector3 translation, Space relativeTo) { position += translation; }
	}

	public enum Space { World, Self }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-5f * 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Divide (Vector3 a, Vector3 b) { return new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.sqrMagnitude < 1e-10f) {
				Debug.Log ("Look rotation viewing vector is zero");
				return identity;
			}
			double yaw = Math.Atan2 (forward.x, forward.z) / 2, pitch = -Math.Asin (forward.y / forward.magnitude) / 2;
			return new Quaternion ((float)(Math.Cos (yaw) * Math.Sin (pitch)), (float)(Math.Sin (yaw) * Math.Cos (pitch)),
				(float)(-Math.Sin (yaw) * Math.Sin (pitch)), (float)(Math.Cos (yaw) * Math.Cos (pitch)));
		}

	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random
	{
		internal static System.Random source = new System.Random (0);
		public static int Range (int min, int max) { return max <= min ? min : source.Next (min, max); }
	}
}

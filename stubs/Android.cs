// Stand-in for Unity's Android bridge (AndroidJavaClass/AndroidJavaObject), reaching the game's
// Android activity: each call is printed and kept, so a test can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Every call made, as "class.method(arguments)".</summary>
		public static List<string> calls = new List<string> ();
		protected readonly string className;

		public AndroidJavaObject (string className) { this.className = className; }

		protected void Record (string method, object[] args)
		{
			string call = className + "." + method + "(" + string.Join (", ", args) + ")";
			calls.Add (call);
			Console.WriteLine ("Android: " + call);
		}

		public void Call (string methodName, params object[] args) { Record (methodName, args); }

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject
		{
			Record (fieldName, new object[0]);
			return (T)new AndroidJavaObject (className + "." + fieldName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
		public void CallStatic (string methodName, params object[] args) { Record (methodName, args); }
	}
}

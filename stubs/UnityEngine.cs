// Stand-in for the Unity engine: only the members called. The host sends the engine's messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal readonly string name;
		public bool activeSelf = true;
		public readonly Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		// Of several objects with one name, the newest is found.
		public static GameObject Find (string name) => all.FindLast (o => o.name == name);

		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the named method, private ones too, on each component that has it.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke (component, method.GetParameters ().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.components.OfType<T> ().FirstOrDefault ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Transform parent;

		// A direct child of this name.
		public Transform Find (string childName) => GameObject.all.FindLast (o => o.transform.parent == this && o.name == childName)?.transform;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Mathf
	{
		public static int FloorToInt (float f) => (int)Math.Floor (f);
	}

	public struct Color
	{
		public float r, g, b;

		public Color (float r, float g, float b)
			=> (this.r, this.g, this.b) = (r, g, b);
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}

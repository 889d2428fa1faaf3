// Stand-in for the Unity engine (UnityEngine.GameObject): a named, activatable holder of components
// in a hierarchy; its transform is always a RectTransform here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool inScene = true;
		internal bool live;
		private bool _activeSelf = true;

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			PlayerLoop.objects.Add(this);
			PlayerLoop.Refresh(this);
		}

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			_activeSelf = value;
			PlayerLoop.Refresh(this);
		}

		internal void SetActiveRaw(bool value) { _activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the components named by [RequireComponent] first; the new one wakes at once when the
		/// object is active.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach(RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if(GetComponent(req.type) == null) AddComponent(req.type);
			}
			Component c = AddComponentRaw(type);
			if(live) PlayerLoop.Enable(c);
			return c;
		}

		internal Component AddComponentRaw(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach(Component c in components)
			{
				if(type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach(Component c in components)
			{
				if(c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>
		/// Depth first, this object included; inactive objects are skipped, as in the engine.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> found)
		{
			if(!go.activeInHierarchy) return;
			foreach(Component c in go.components)
			{
				if(c is T) found.Add((T)(object)c);
			}
			foreach(Transform child in go.transform) Collect(child.gameObject, found);
		}

		public static GameObject Find(string name)
		{
			foreach(GameObject go in PlayerLoop.objects)
			{
				if(go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}
	}
}

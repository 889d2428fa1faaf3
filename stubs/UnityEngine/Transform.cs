// Stand-in for the Unity engine: Transform (the hierarchy, and plain position, rotation and scale
// values without hierarchy math), RectTransform and Rect.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		private List<Transform> _children = new List<Transform>();

		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>
		/// The object wakes or sleeps when the new parent makes it active or inactive in the hierarchy.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Attach(parent);
			PlayerLoop.Refresh(gameObject);
		}

		internal void Attach(Transform parent)
		{
			if(_parent != null) _parent._children.Remove(this);
			_parent = parent;
			if(parent != null) parent._children.Add(this);
		}

		public void SetAsFirstSibling()
		{
			_parent._children.Remove(this);
			_parent._children.Insert(0, this);
		}

		public int childCount { get { return _children.Count; } }

		public Transform GetChild(int index) { return _children[index]; }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMax;
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;

		public Rect rect { get { return new Rect(0f, 0f, sizeDelta.x, sizeDelta.y); } }
	}

	[Serializable]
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
}

// Stand-in for the Unity engine (UnityEngine.Object): a named engine object that can be cloned and
// destroyed; destruction takes effect at the end of the frame, after which it compares equal to null.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		private string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj)
		{
			if(obj != null) PlayerLoop.destroyQueue.Add(obj);
		}

		public static Object Instantiate(Object original) { return Clone(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The copy has already had Awake and OnEnable, run from Clone, before the new position
			// and rotation are set, so those methods do not yet see them. Unity places the copy
			// before waking it.
			Object copy = Clone(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Copies the whole GameObject tree; fields that pointed inside the original point at the
		/// matching parts of the copy. The copy wakes up once it is complete.
		/// </summary>
		private static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach(var pair in map)
			{
				if(pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			PlayerLoop.Refresh(copy);
			return map[original];
		}

		private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.live = false;
			copy.SetActiveRaw(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach(Component c in source.components)
			{
				if(c is Transform) continue;
				map[c] = copy.AddComponentRaw(c.GetType());
			}
			foreach(Transform child in source.transform)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.Attach(copy.transform);
			}
			return copy;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach(FieldInfo f in Serialization.Fields(from.GetType(), true))
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if(value == null || value is string || value.GetType().IsValueType) return value;
			Object obj = value as Object;
			if(!ReferenceEquals(obj, null))
			{
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			var array = value as System.Array;
			if(array != null)
			{
				var copyArray = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++) copyArray.SetValue(CopyValue(array.GetValue(i), map), i);
				return copyArray;
			}
			var list = value as IList;
			if(list != null)
			{
				var copyList = (IList)System.Activator.CreateInstance(value.GetType());
				foreach(object item in list) copyList.Add(CopyValue(item, map));
				return copyList;
			}
			object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, copy, map);
			return copy;
		}
	}
}

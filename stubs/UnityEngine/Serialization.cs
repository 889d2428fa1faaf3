// Stand-in for the Unity engine's serialization rules, shared by Instantiate and JsonUtility: public
// fields and [SerializeField] private ones, of primitive, enum, string, engine object, list, array or
// [Serializable] types declared outside System.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		public static List<FieldInfo> Fields(Type type, bool withObjects)
		{
			var fields = new List<FieldInfo>();
			for(Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsInitOnly) continue;
					if(!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if(IsSerializable(f.FieldType, withObjects)) fields.Add(f);
				}
			}
			return fields;
		}

		public static bool IsSerializable(Type t, bool withObjects)
		{
			if(t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if(typeof(Object).IsAssignableFrom(t)) return withObjects;
			if(t.IsArray) return IsSerializable(t.GetElementType(), withObjects);
			if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], withObjects);
			return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? string.Empty).StartsWith("System");
		}
	}
}

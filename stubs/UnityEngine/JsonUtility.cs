// Stand-in for the Unity engine's JsonUtility: the serialized fields of plain [Serializable] objects
// (engine-object fields left out), with ISerializationCallbackReceiver called around it; bad JSON
// throws ArgumentException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}

	public static class JsonUtility
	{
		public static string ToJson(object obj) { return WriteObject(obj).ToJsonString(); }

		/// <summary>
		/// Unlike Unity, which refuses engine types such as MonoBehaviour here and points to
		/// FromJsonOverwrite, this stub builds any type, calling its parameterless constructor when
		/// it has one and otherwise running no constructor.
		/// </summary>
		public static T FromJson<T>(string json) { return (T)ReadObject(Parse(json), Create(typeof(T))); }

		public static void FromJsonOverwrite(string json, object objectToOverwrite) { ReadObject(Parse(json), objectToOverwrite); }

		private static JsonObject Parse(string json)
		{
			JsonNode node;
			try
			{
				node = JsonNode.Parse(json);
			}
			catch(JsonException e)
			{
				throw new ArgumentException("JSON parse error: " + e.Message);
			}
			if(!(node is JsonObject)) throw new ArgumentException("JSON must be an object");
			return (JsonObject)node;
		}

		private static JsonObject WriteObject(object obj)
		{
			var receiver = obj as ISerializationCallbackReceiver;
			if(receiver != null) receiver.OnBeforeSerialize();
			var json = new JsonObject();
			foreach(FieldInfo f in Serialization.Fields(obj.GetType(), false))
			{
				object value = f.GetValue(obj);
				// This stub leaves null fields out of the JSON. Unity instead writes a null string
				// as an empty string, a null list as an empty array, and a null serializable
				// object with its default field values.
				if(value != null) json[f.Name] = WriteValue(value);
			}
			return json;
		}

		private static JsonNode WriteValue(object value)
		{
			if(value is bool) return JsonValue.Create((bool)value);
			if(value is string) return JsonValue.Create((string)value);
			if(value is float) return JsonValue.Create((float)value);
			if(value is Enum || value.GetType().IsPrimitive) return JsonValue.Create(Convert.ToDouble(value));
			var list = value as IList;
			if(list != null)
			{
				var array = new JsonArray();
				foreach(object item in list) array.Add(WriteValue(item));
				return array;
			}
			return WriteObject(value);
		}

		private static object Create(Type type)
		{
			if(type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		/// <summary>
		/// Fields missing from the JSON, or of the wrong kind, keep the value they have.
		/// </summary>
		private static object ReadObject(JsonObject json, object obj)
		{
			foreach(FieldInfo f in Serialization.Fields(obj.GetType(), false))
			{
				JsonNode node;
				if(!json.TryGetPropertyValue(f.Name, out node) || node == null) continue;
				try
				{
					f.SetValue(obj, ReadValue(node, f.FieldType));
				}
				catch(Exception e) when(e is InvalidOperationException || e is FormatException || e is InvalidCastException)
				{
				}
			}
			var receiver = obj as ISerializationCallbackReceiver;
			if(receiver != null) receiver.OnAfterDeserialize();
			return obj;
		}

		private static object ReadValue(JsonNode node, Type type)
		{
			if(type == typeof(string)) return node.GetValue<string>();
			if(type == typeof(bool)) return node.GetValue<bool>();
			if(type.IsEnum) return Enum.ToObject(type, node.GetValue<long>());
			if(type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type);
			if(type.IsArray)
			{
				JsonArray items = node.AsArray();
				Array array = Array.CreateInstance(type.GetElementType(), items.Count);
				for(int i = 0; i < items.Count; i++) array.SetValue(ReadValue(items[i], type.GetElementType()), i);
				return array;
			}
			if(typeof(IList).IsAssignableFrom(type))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach(JsonNode item in node.AsArray()) list.Add(ReadValue(item, type.GetGenericArguments()[0]));
				return list;
			}
			return ReadObject(node.AsObject(), Create(type));
		}
	}
}

// Stand-in for the Unity engine's player loop: the live objects, their life cycle, coroutines and the
// end-of-frame destruction. The host drives it through Application.RunFrame, SendPause and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<Coroutine> coroutines = new List<Coroutine>();
		public static List<Object> destroyQueue = new List<Object>();
		public static int frameCount;
		private static Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Brings the tree's components in line with whether each object is now live (in the scene and
		/// active in the hierarchy): Awake and OnEnable when it turns live, OnDisable when it stops.
		/// </summary>
		public static void Refresh(GameObject go)
		{
			bool now = go.inScene && !go.destroyed && go.activeInHierarchy;
			if(now != go.live)
			{
				go.live = now;
				foreach(Component c in go.components.ToArray())
				{
					if(now) Enable(c);
					else Disable(c);
				}
			}
			foreach(Transform child in go.transform) Refresh(child.gameObject);
		}

		public static void Enable(Component c)
		{
			if(!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if(IsEnabled(c)) Call(c, "OnEnable");
		}

		private static void Disable(Component c)
		{
			if(IsEnabled(c)) Call(c, "OnDisable");
			foreach(Coroutine co in coroutines.ToArray())
			{
				if(co.owner == c) Stop(co);
			}
		}

		private static bool IsEnabled(Component c)
		{
			var b = c as Behaviour;
			return b == null || b.enabled;
		}

		private static bool IsRunning(Component c)
		{
			return !c.destroyed && c.gameObject.live && IsEnabled(c);
		}

		public static void Call(Component c, string method, params object[] args)
		{
			MethodInfo m = Find(c.GetType(), method, args.Length);
			if(m == null) return;
			try
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}
		}

		private static MethodInfo Find(Type type, string method, int argCount)
		{
			string key = type.FullName + "." + method;
			MethodInfo found;
			if(_methods.TryGetValue(key, out found)) return found;
			for(Type t = type; found == null && t != typeof(Component); t = t.BaseType)
			{
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(m.Name == method && m.GetParameters().Length == argCount) found = m;
				}
			}
			_methods[key] = found;
			return found;
		}

		public static List<Component> LiveComponents()
		{
			var live = new List<Component>();
			foreach(GameObject go in objects)
			{
				if(go.live) live.AddRange(go.components);
			}
			return live;
		}

		public static void RunFrame(float dt)
		{
			frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Component> live = LiveComponents();
			foreach(Component c in live)
			{
				if(!c.started && IsRunning(c))
				{
					c.started = true;
					Call(c, "Start");
				}
			}
			foreach(Component c in live)
			{
				if(c.started && IsRunning(c)) Call(c, "Update");
			}
			foreach(Coroutine co in coroutines.ToArray())
			{
				if(co.done || co.steppedFrame == frameCount) continue;
				if(co.waitFor != null && !co.waitFor.done) continue;
				if(Time.time < co.resumeAt) continue;
				Step(co);
			}
			DestroyQueued();
		}

		/// <summary>
		/// Runs the coroutine to its next yield and notes what it waits for: null a frame, a
		/// WaitForSeconds scaled time, a Coroutine or a nested IEnumerator its end.
		/// </summary>
		public static void Step(Coroutine co)
		{
			co.steppedFrame = frameCount;
			co.waitFor = null;
			co.nested = null;
			co.resumeAt = 0f;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch(Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if(!more)
			{
				Finish(co);
				return;
			}
			object current = co.routine.Current;
			if(current is WaitForSeconds)
			{
				co.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
			}
			else if(current is Coroutine)
			{
				co.waitFor = (Coroutine)current;
			}
			else if(current is IEnumerator)
			{
				co.nested = co.owner.StartCoroutine((IEnumerator)current);
				co.waitFor = co.nested;
			}
		}

		public static void Stop(Coroutine co)
		{
			if(co.done) return;
			if(co.nested != null) Stop(co.nested);
			Finish(co);
		}

		/// <summary>
		/// A coroutine waiting on this one goes on at once, in the same frame.
		/// </summary>
		private static void Finish(Coroutine co)
		{
			co.done = true;
			coroutines.Remove(co);
			foreach(Coroutine waiting in coroutines.ToArray())
			{
				if(waiting.waitFor == co && !waiting.done) Step(waiting);
			}
		}

		public static void DestroyQueued()
		{
			while(destroyQueue.Count > 0)
			{
				Object obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if(obj.destroyed) continue;
				if(obj is GameObject)
				{
					var go = (GameObject)obj;
					go.transform.Attach(null);
					DestroyTree(go);
				}
				else if(obj is Component)
				{
					DestroyComponent((Component)obj);
					((Component)obj).gameObject.components.Remove((Component)obj);
				}
				else obj.destroyed = true;
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach(Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			go.live = false;
			objects.Remove(go);
			foreach(Transform child in go.transform) DestroyTree(child.gameObject);
		}

		private static void DestroyComponent(Component c)
		{
			if(c.gameObject.live) Disable(c);
			if(c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
		}

		public static void SendToAll(string method, params object[] args)
		{
			foreach(Component c in LiveComponents())
			{
				if(IsRunning(c)) Call(c, method, args);
			}
		}

		/// <summary>
		/// Ends the application: every object, asset and coroutine is gone and the clocks restart.
		/// </summary>
		public static void Quit()
		{
			SendToAll("OnApplicationQuit");
			foreach(GameObject go in objects.ToArray()) destroyQueue.Add(go);
			DestroyQueued();
			coroutines.Clear();
			Resources.Clear();
			Time.time = 0f;
			Time.timeScale = 1f;
		}
	}
}

// Stand-in for the NightScript visual-scripting framework: a Script. In the editor it is a graph of
// nodes; here each entry point, node and port is a coroutine body set by whoever builds the script.
// Each run is a thread that steps its body one yield at a time; a yielded IEnumerator is one node.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace VelveZo.NightScript
{
	public class Script : MonoBehaviour
	{
		internal static List<Script> live = new List<Script>();

		public int id;
		public ScriptChannel channel;
		public Dictionary<string, Func<ScriptThreadMetaData, IEnumerator>> entryPoints = new Dictionary<string, Func<ScriptThreadMetaData, IEnumerator>>();
		public Dictionary<int, Func<ScriptThreadMetaData, IEnumerator>> nodes = new Dictionary<int, Func<ScriptThreadMetaData, IEnumerator>>();
		public Dictionary<string, Func<ScriptThreadMetaData, IEnumerator>> ports = new Dictionary<string, Func<ScriptThreadMetaData, IEnumerator>>();

		private List<ScriptThreadMetaData> _threads = new List<ScriptThreadMetaData>();

		/// <summary>
		/// True while a thread runs; a thread held by Pause does not count.
		/// </summary>
		public bool isBusy { get { return _threads.Exists(t => !t.threadRef.held); } }

		public int GetID() { return id; }

		public static Script GetScript(int id)
		{
			return live.Find(s => s != null && s.id == id);
		}

		public void Run() { RunFromEntryPoint("Start"); }

		public bool RunFromEntryPoint(string entryPoint)
		{
			Func<ScriptThreadMetaData, IEnumerator> body;
			if(!entryPoints.TryGetValue(entryPoint, out body)) return false;
			StartThread(body, null);
			return true;
		}

		public bool RunParallelFromNode(int nodeID)
		{
			Func<ScriptThreadMetaData, IEnumerator> body;
			if(!nodes.TryGetValue(nodeID, out body)) return false;
			StartThread(body, null);
			return true;
		}

		/// <summary>
		/// Cancels every thread. Soft lets the running node finish, then the thread ends; hard also
		/// calls onHardCancelled and ends the running node and the thread at once.
		/// </summary>
		public void Stop(bool soft)
		{
			foreach(ScriptThreadMetaData thread in _threads.ToArray())
			{
				thread.isCancelled = true;
				if(soft) continue;
				thread.HardCancel();
				End(thread);
			}
		}

		/// <summary>
		/// The running threads hold before their next node until Resume. Soft lets the running node
		/// finish; hard ends it now.
		/// </summary>
		public void Pause(bool soft)
		{
			foreach(ScriptThreadMetaData thread in _threads.ToArray())
			{
				thread.threadRef.paused = true;
				if(soft) continue;
				thread.threadRef.held = true;
				if(thread.threadRef.node != null) StopCoroutine(thread.threadRef.node);
			}
		}

		public void Resume()
		{
			foreach(ScriptThreadMetaData thread in _threads)
			{
				thread.threadRef.paused = false;
				thread.threadRef.held = false;
			}
		}

		/// <summary>
		/// Starts what is joined to the port as a parallel thread with a copy of the caller's data.
		/// </summary>
		internal void RunPort(string port, ScriptThreadMetaData from)
		{
			Func<ScriptThreadMetaData, IEnumerator> body;
			if(ports.TryGetValue(port, out body)) StartThread(body, from);
		}

		private void StartThread(Func<ScriptThreadMetaData, IEnumerator> body, ScriptThreadMetaData from)
		{
			var data = new ScriptThreadMetaData(this, from);
			_threads.Add(data);
			if(StartCoroutine(Runner(data, body(data))) == null) _threads.Remove(data);
		}

		private IEnumerator Runner(ScriptThreadMetaData data, IEnumerator body)
		{
			ScriptThread thread = data.threadRef;
			while(true)
			{
				while(thread.paused && !data.isCancelled && !thread.ended)
				{
					thread.held = true;
					yield return null;
				}
				thread.held = false;
				// ended is read again after the step: the body may have hard-stopped its own script.
				if(data.isCancelled || thread.ended || !body.MoveNext() || thread.ended) break;
				if(body.Current is IEnumerator)
				{
					thread.node = StartCoroutine((IEnumerator)body.Current);
					yield return thread.node;
					thread.node = null;
				}
				else
				{
					yield return body.Current;
				}
			}
			_threads.Remove(data);
		}

		private void End(ScriptThreadMetaData data)
		{
			data.threadRef.ended = true;
			_threads.Remove(data);
			if(data.threadRef.node != null) StopCoroutine(data.threadRef.node);
		}

		void Awake() { live.Add(this); }

		/// <summary>
		/// Deactivating the object stops its coroutines, and with them every thread.
		/// </summary>
		void OnDisable()
		{
			if(!gameObject.activeInHierarchy) EndAll();
		}

		void OnDestroy()
		{
			live.Remove(this);
			EndAll();
		}

		private void EndAll()
		{
			foreach(ScriptThreadMetaData thread in _threads.ToArray())
			{
				thread.isCancelled = true;
				End(thread);
			}
		}
	}
}

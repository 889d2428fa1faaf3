// Stand-in for the NightScript visual-scripting framework: the data of one running thread of a
// Script (its values, its cancel state, the ports it fired) and the thread it belongs to.
using System;
using System.Collections.Generic;

namespace VelveZo.NightScript
{
	public class ScriptThreadMetaData
	{
		public ScriptThread threadRef;
		public List<string> firedPorts = new List<string>();
		public event Action onHardCancelled;

		private Dictionary<string, object> _values;

		public bool isCancelled { get; internal set; }

		internal ScriptThreadMetaData(Script script, ScriptThreadMetaData from)
		{
			threadRef = new ScriptThread { scriptRef = script };
			_values = from == null ? new Dictionary<string, object>() : new Dictionary<string, object>(from._values);
		}

		public T GetMetaData<T>(string key)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is T ? (T)value : default(T);
		}

		public void SetMetaData<T>(string key, T value) { _values[key] = value; }

		/// <summary>
		/// Records the port and starts what the script joined to it, as a parallel thread.
		/// </summary>
		public void TriggerParallelThread(string port)
		{
			firedPorts.Add(port);
			threadRef.scriptRef.RunPort(port, this);
		}

		public void TriggerParallelThread(int port) { TriggerParallelThread(port.ToString()); }

		internal void HardCancel()
		{
			if(onHardCancelled != null) onHardCancelled();
		}
	}

	public class ScriptThread
	{
		public Script scriptRef;
		internal UnityEngine.Coroutine node;
		internal bool paused;
		internal bool held;
		internal bool ended;
	}
}

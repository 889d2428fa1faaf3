// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour. The life-cycle methods a
// script declares (Awake, OnEnable, Start, Update...) are found and called by PlayerLoop.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if(_enabled == value) return;
				_enabled = value;
				if(gameObject.live) PlayerLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the first step at once; an inactive object cannot start one and gets null back.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if(!gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(routine, this);
			PlayerLoop.coroutines.Add(co);
			PlayerLoop.Step(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if(routine != null) PlayerLoop.Stop(routine);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		internal Coroutine waitFor;
		internal Coroutine nested;
		internal float resumeAt;
		internal int steppedFrame = -1;

		internal Coroutine(IEnumerator routine, MonoBehaviour owner)
		{
			this.routine = routine;
			this.owner = owner;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}

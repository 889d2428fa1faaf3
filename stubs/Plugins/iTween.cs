// Stand-in for the iTween plug-in (tweening): Hash, ValueTo and Stop, as AlertListView uses them. A
// tween is a small component on the GameObject it was started on; it removes itself when done.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad }

	public float from;
	public float to;
	public float time;
	public float elapsed;
	public bool easeOutQuad;
	public GameObject onUpdateTarget;
	public string onUpdate;

	/// <summary>
	/// Pairs of name and value: Hash("from", 0f, "to", 1f).
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>
	/// Moves a float from "from" to "to" over "time" seconds and sends each value to the "onupdate"
	/// method of "onupdatetarget" (the tweened object when not given).
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = Convert.ToSingle(args["from"]);
		tween.to = Convert.ToSingle(args["to"]);
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.onUpdateTarget = args.ContainsKey("onupdatetarget") ? (GameObject)args["onupdatetarget"] : target;
		tween.onUpdate = (string)args["onupdate"];
		tween.easeOutQuad = args.ContainsKey("easetype") && args["easetype"].ToString() == EaseType.easeOutQuad.ToString();
	}

	/// <summary>
	/// Ends every tween on the object at once: disabled now, removed at the end of the frame.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach(iTween tween in target.GetComponentsInChildren<iTween>())
		{
			if(tween.gameObject != target) continue;
			tween.enabled = false;
			Destroy(tween);
		}
	}

	void Update()
	{
		elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
		float t = time > 0f ? elapsed / time : 1f;
		if(easeOutQuad) t = t * (2f - t);
		Send(from + (to - from) * t);
		if(elapsed >= time)
		{
			enabled = false;
			Destroy(this);
		}
	}

	/// <summary>
	/// Calls the named method, taking the value, on each script of the target, as SendMessage does.
	/// </summary>
	void Send(float value)
	{
		if(string.IsNullOrEmpty(onUpdate) || onUpdateTarget == null) return;
		foreach(MonoBehaviour script in onUpdateTarget.GetComponentsInChildren<MonoBehaviour>())
		{
			if(script.gameObject != onUpdateTarget) continue;
			MethodInfo method = script.GetType().GetMethod(onUpdate, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(float) }, null);
			if(method != null) method.Invoke(script, new object[] { value });
		}
	}
}

// Stand-in for the Unity engine's Animator: it keeps the parameters, the state each layer was
// faded to and the match target; a bone is the Transform named after it in the animator's own
// hierarchy, as an avatar maps it; a cross-fade is a transition for its time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HumanBodyBones { Head, Chest }

	public enum AvatarTarget { Root }

	public struct MatchTargetWeightMask
	{
		public Vector3 positionXYZWeight;
		public float rotationWeight;

		public MatchTargetWeightMask(Vector3 positionXYZWeight, float rotationWeight)
		{
			this.positionXYZWeight = positionXYZWeight;
			this.rotationWeight = rotationWeight;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> layers = new List<string> { "Base Layer" };
		public Dictionary<int, string> states = new Dictionary<int, string>();
		public Vector3 matchPosition;
		public Quaternion matchRotation;
		public AvatarTarget matchBodyPart;
		public MatchTargetWeightMask matchWeights;
		private Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		private Dictionary<string, int> _ints = new Dictionary<string, int>();
		private Dictionary<string, float> _floats = new Dictionary<string, float>();
		private Dictionary<int, float> _transitionEnds = new Dictionary<int, float>();

		public void SetBool(string name, bool value) { _bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return _bools.TryGetValue(name, out value) && value;
		}

		public void SetInteger(string name, int value) { _ints[name] = value; }

		public int GetInteger(string name)
		{
			int value;
			return _ints.TryGetValue(name, out value) ? value : 0;
		}

		public void SetFloat(string name, float value) { _floats[name] = value; }

		public float GetFloat(string name)
		{
			float value;
			return _floats.TryGetValue(name, out value) ? value : 0f;
		}

		/// <summary>
		/// A trigger reads as a bool that stays true until ResetTrigger.
		/// </summary>
		public void SetTrigger(string name) { _bools[name] = true; }

		public void ResetTrigger(string name) { _bools[name] = false; }

		public int GetLayerIndex(string layerName) { return layers.IndexOf(layerName); }

		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
		{
			states[layer] = stateName;
			_transitionEnds[layer] = Time.time + normalizedTransitionDuration;
		}

		public bool IsInTransition(int layerIndex)
		{
			float end;
			return _transitionEnds.TryGetValue(layerIndex, out end) && Time.time < end;
		}

		public void MatchTarget(Vector3 matchPosition, Quaternion matchRotation, AvatarTarget targetBodyPart, MatchTargetWeightMask weightMask, float startNormalizedTime, float targetNormalizedTime)
		{
			this.matchPosition = matchPosition;
			this.matchRotation = matchRotation;
			matchBodyPart = targetBodyPart;
			matchWeights = weightMask;
		}

		public Transform GetBoneTransform(HumanBodyBones humanBoneId)
		{
			return System.Array.Find(GetComponentsInChildren<Transform>(), bone => bone.name == humanBoneId.ToString());
		}
	}
}

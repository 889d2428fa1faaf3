// Stand-in for the gameplay framework's camera rigs (namespace VelveZo.CameraChain): one camera view,
// moved to the current rig's position and orthographic size (z carries the size, as CutToAt takes
// it) over transitionTime seconds, or at once.
using UnityEngine;

namespace VelveZo.CameraChain
{
	public class CameraRig : MonoBehaviour
	{
		public static CameraRig current;
		public static bool isLocked;
		public static Vector3 viewPosition;

		public float orthSize = 5f;
		public float transitionTime = 1f;
		private Vector3 _from;
		private float _progress = 1f;

		private Vector3 target
		{
			get
			{
				Vector3 p = transform.position;
				p.z = orthSize;
				return p;
			}
		}

		public static void LockCamera(bool doLock) { isLocked = doLock; }

		/// <summary>
		/// The view jumps to start, then moves on to this rig.
		/// </summary>
		public void CutToAt(Vector3 start)
		{
			viewPosition = start;
			TransitionTo();
		}

		public void TransitionTo()
		{
			current = this;
			_from = viewPosition;
			_progress = 0f;
		}

		public void UpdatePositionImmediate()
		{
			viewPosition = target;
			_progress = 1f;
		}

		protected void Update()
		{
			if(current != this || _progress >= 1f) return;
			_progress = transitionTime > 0f ? Mathf.Min(_progress + Time.deltaTime / transitionTime, 1f) : 1f;
			viewPosition = Vector3.Lerp(_from, target, _progress);
		}
	}
}

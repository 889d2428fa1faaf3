// Stand-in for the gameplay framework's 2D navigation (namespace VelveZo.Navigation2D): a switch that
// sets the surface type and the transition animations of a navigation construct.
using System;
using UnityEngine;

namespace VelveZo.Navigation2D
{
	public class NavMeshTypeSwitch : MonoBehaviour
	{
		public NavMeshConstruct construct = new NavMeshConstruct();

		public void SetConstructNavType(NavMeshSurfaceType type) { construct.surfaceType = type; }
	}

	[Serializable]
	public class NavMeshConstruct
	{
		public NavMeshSurfaceType surfaceType;
		public int transitionAnimationIndexIn;
		public int transitionAnimationIndexOut;
	}
}

// Stand-in for the gameplay framework's 2D navigation (namespace VelveZo.Navigation2D): the agent that
// places an actor on the navigation surface; its position is the actor's.
using UnityEngine;

namespace VelveZo.Navigation2D
{
	public class NavMeshAgent2D : MonoBehaviour
	{
		public NavMeshSurfaceType surfaceType;

		public Vector3 currentPos { get { return transform.position; } }

		public void Place(Vector3 position, NavMeshSurfaceType surface, bool snap)
		{
			transform.position = position;
			surfaceType = surface;
		}
	}
}

// Stand-in for the gameplay framework's 2D navigation (namespace VelveZo.Navigation2D): the kinds of
// walkable surface.
namespace VelveZo.Navigation2D
{
	public enum NavMeshSurfaceType { Any, Walk, Jump }
}

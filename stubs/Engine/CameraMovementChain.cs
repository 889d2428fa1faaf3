// Stand-in for the gameplay framework's older camera chain (namespace VelveZo.CameraChain): a rig
// that can also be cut to directly.
namespace VelveZo.CameraChain
{
	public class CameraMovementChain : CameraRig
	{
		public void CutTo()
		{
			TransitionTo();
			UpdatePositionImmediate();
		}
	}
}

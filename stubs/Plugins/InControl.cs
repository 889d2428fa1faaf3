// Stand-in for the InControl plug-in (controller input): the active device and its vibration motors.
namespace InControl
{
	public static class InputManager
	{
		public static InputDevice ActiveDevice { get; set; } = new InputDevice();
	}

	public class InputDevice
	{
		public float leftMotor;
		public float rightMotor;

		public void Vibrate(float leftMotor, float rightMotor)
		{
			this.leftMotor = leftMotor;
			this.rightMotor = rightMotor;
		}
	}
}

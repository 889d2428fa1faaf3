// Stand-in for the Unity engine's attributes: SerializeField (read by Instantiate and JsonUtility),
// RequireComponent (read by AddComponent), and the editor-only Header, Range and Preserve.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SerializeField : Attribute { }

	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;

		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine.Scripting
{
	public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement { }

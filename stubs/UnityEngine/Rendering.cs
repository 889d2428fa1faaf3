// Stand-in for the Unity engine's scene parts that only keep what they are set to here: Sprite,
// Material, SpriteRenderer, Collider, ParticleSystem and Camera (nothing is drawn or simulated).
namespace UnityEngine
{
	public class Sprite : Object { }

	public class Material : Object { }

	public class SpriteRenderer : Component
	{
		public Material material;
		public string sortingLayerName = "Default";
		public Color color = Color.white;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour { }

	public enum SystemLanguage { English }
}

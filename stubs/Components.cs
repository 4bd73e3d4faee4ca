// Stand-in for Unity's built-in components and assets that the scripts touch: audio, animator,
// colliders and collisions, particles, renderers, materials and textures. There is no renderer,
// audio device or physics here: they keep their settings, and contacts come from the host.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class Animator : Behaviour
	{
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		internal Collision(GameObject other)
		{
			gameObject = other;
		}

		public GameObject gameObject { get; }
	}

	public class ParticleSystem : Component
	{
	}

	public class MeshRenderer : Component
	{
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}
}

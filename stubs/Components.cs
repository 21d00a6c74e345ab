// Stand-in for the Unity engine's built-in components (physics bodies, colliders, renderers, audio,
// animator, text mesh, camera, canvas): only what the game's scripts call. Nothing is drawn or heard;
// each component keeps the state the scripts set, for the example to show.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Moves by its velocity each frame; drag slows it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public float drag;

		/// <summary>One physics step of the force.</summary>
		public void AddForce(Vector3 force)
		{
			velocity += force * 0.02f / mass;
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}
	}

	/// <summary>Every collider is a sphere of this radius around its object, for touching.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class SphereCollider : Collider { }

	public class Collision
	{
		public Transform transform;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class Canvas : Component { }

	public class Camera : Component
	{
		/// <summary>The enabled camera of an active object.</summary>
		public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	/// <summary>No sound device: Play only marks it playing.</summary>
	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	/// <summary>Keeps its parameters; a trigger stays set.</summary>
	public class Animator : Component
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
	}

	public enum FontStyle { Normal, Bold, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public FontStyle fontStyle;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}

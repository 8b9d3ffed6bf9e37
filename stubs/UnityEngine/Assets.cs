// Stand-in for Unity's UnityEngine API (the engine cannot be had here): blank assets and silent rendering, sound and particle components.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		internal TextAsset(string text) { this.text = text; }
	}

	public class Mesh : Object { public Mesh(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get => mesh; }
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		public Material[] materials { set => sharedMaterials = value; }
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		public Material material { set => sharedMaterial = value; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying turns true here and never goes back, unlike Unity, where it turns false once
		/// the clip ends or playback is stopped.
		/// </summary>
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class ParticleSystem : Component { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

// Stand-in for Unity's UnityEngine API (the engine cannot be had here): blank assets and silent rendering, sound and particle components.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		public byte[] bytes { get; }
		public TextAsset(string text) : this(text, System.Text.Encoding.UTF8.GetBytes(text)) { }
		internal TextAsset(string text, byte[] bytes) { this.text = text; this.bytes = bytes; }
		public override string ToString() => text;
	}

	public class Mesh : Object { public Mesh(string name = null) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name = null) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name = null) { this.name = name; } }

	public class Material : Object
	{
		public Color color = Color.white;
		public Material(string name = null) { this.name = name; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
		public Mesh sharedMesh { get => mesh; set => mesh = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}

	public class MeshRenderer : Renderer { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool mute, loop;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class ParticleSystem : Component { }

	public class Canvas : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

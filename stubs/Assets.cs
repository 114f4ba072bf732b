// Stand-in for the Unity engine's rendering, audio and effect types: each holds its values and
// does its arithmetic; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Color color;
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset;
		public Shader shader;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();
		public void SetColor(string property, Color value) => colors[property] = value;
		public void SetTextureOffset(string property, Vector2 value) => textureOffsets[property] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		/// <summary>
		/// Reading material returns the one stored object, made blank if none; Unity's
		/// Renderer.material instead makes and returns a per-renderer copy of the shared material.
		/// </summary>
		public Material material { get => shared ??= new Material(); set => shared = value; }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Light : Behaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}
}

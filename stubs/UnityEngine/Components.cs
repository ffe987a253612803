// Stand-in for the Unity engine's sound, animation, rendering and text components: they hold
// state only; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		public float volume = 1;
		/// <summary>
		/// Unity also sets isPlaying back to false when a clip that does not loop reaches its end.
		/// Here it stays true until Stop is called.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class AudioListener : Behaviour { public static float volume = 1; }

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state;
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void Play(string stateName) { state = stateName; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Unity returns null for a shader name it cannot find. This stub returns a new Shader for
		/// any name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Texture mainTexture;
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTextureOffset = source.mainTextureOffset; mainTexture = source.mainTexture; values = new Dictionary<string, object>(source.values); name = source.name; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetTextureOffset(string name, Vector2 offset) { if (name == "_MainTex") mainTextureOffset = offset; else values[name] = offset; }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = { new Material((Shader)null) };
		bool instanced;
		public Material sharedMaterial { get { return sharedMaterials[0]; } set { sharedMaterials[0] = value; } }
		/// <summary>As in the engine, the first use gives this renderer its own copies of its materials.</summary>
		public Material[] materials
		{
			get { if (!instanced) { instanced = true; sharedMaterials = Array.ConvertAll(sharedMaterials, m => new Material(m)); } return sharedMaterials; }
			set { sharedMaterials = value; instanced = true; }
		}
		public Material material { get { return materials[0]; } set { materials = new[] { value }; } }
	}
	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		List<int[]> submeshes = new List<int[]> { new int[0] };
		public int subMeshCount { get { return submeshes.Count; } set { while (submeshes.Count < value) submeshes.Add(new int[0]); submeshes.RemoveRange(value, submeshes.Count - value); } }
		public int[] triangles { get { return submeshes[0]; } set { submeshes = new List<int[]> { value }; } }
		public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
	}
	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// In Unity, reading mesh gives the filter its own copy of the shared mesh. Here both
		/// properties hold the same Mesh object.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
	public class GUIText : Behaviour { public string text = ""; }
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = Color.white;
	}

	public class Light : Behaviour { }
	public class ParticleEmitter : Component { public bool emit = true; }

	public static class QualitySettings { public static int antiAliasing; public static BlendWeights blendWeights; }
	public enum BlendWeights { OneBone, TwoBones, FourBones }
	public static class RenderSettings { public static bool fog; }
	public static class Gizmos
	{
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}

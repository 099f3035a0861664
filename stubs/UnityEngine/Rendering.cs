// Stand-in for the Unity engine (renders nothing): renderers, materials, textures, cameras, lights, particles, gizmos as plain value holders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }
	public enum TextureWrapMode { Clamp = 1 }
	public enum DepthTextureMode { Depth = 1 }
	public enum LightShadows { None = 0, Soft = 2 }

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		// A renderer's own material uses the engine's default shader; a blank model's (one that isn't written) has a blank texture, as a model's would.
		internal Material() : this(false) { }
		internal Material(bool textured)
		{
			name = "Default-Material";
			shader = Shader.Find("Standard");
			if (textured) mainTexture = new Texture2D { name = name };
		}
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public int renderQueue { get; set; }
		T Get<T>(string name, T fallback) { return props.TryGetValue(name, out var v) && v is T t ? t : fallback; }
		public void SetFloat(string name, float value) { props[name] = value; }
		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetColor(string name, Color value) { props[name] = value; }
		public Color GetColor(string name) { return Get(name, name == "_Color" ? Color.white : Color.clear); }
		public void SetTexture(string name, Texture value) { props[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name, null); }
		public void SetVector(string name, Vector4 value) { props[name] = value; }
		public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
		public void SetTextureScale(string name, Vector2 value) { props[name + "_ST"] = value; }
		public void SetTextureOffset(string name, Vector2 value) { props[name + "_Offset"] = value; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		internal byte[] encoded;
		public Texture2D(int width, int height) { Resize(width, height); }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
		internal Texture2D() : this(2, 2) { }
		public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
		void Resize(int w, int h) { width = w; height = h; pixels = new Color[Math.Max(0, w * h)]; }
		/// <summary>
		/// Out-of-range coordinates are always clamped to the edge here, where Unity clamps or
		/// repeats them by the texture's wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels.Length == 0 ? Color.clear : pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; encoded = null; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, Math.Min(colors.Length, pixels.Length)); encoded = null; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// A PNG-style header only resizes the texture to clear pixels, and other data leaves it as
		/// it was; any non-empty data counts as loaded, where Unity decodes the image and returns
		/// false for data it can't read.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			encoded = data;
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
				Resize((data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19], (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23]);
			return data != null && data.Length > 0;
		}

		// Not a real PNG: the size header and raw pixels, enough to save and load back.
		internal byte[] Encode()
		{
			if (encoded != null) return encoded;
			using var ms = new MemoryStream();
			var w = new BinaryWriter(ms);
			w.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' });
			foreach (var v in new[] { width, height }) { w.Write((byte)(v >> 24)); w.Write((byte)(v >> 16)); w.Write((byte)(v >> 8)); w.Write((byte)v); }
			foreach (var c in pixels) { Color32 p = c; w.Write(p.r); w.Write(p.g); w.Write(p.b); w.Write(p.a); }
			return ms.ToArray();
		}
	}

	public static class ImageConversion
	{
		public static byte[] EncodeToPNG(this Texture2D tex) { return tex.Encode(); }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public class Cubemap : Texture { }
	public class Sprite : Object { }
	public class Mesh : Object
	{
		public Bounds bounds { get; set; }
		/// <summary>
		/// Nothing is merged, so the mesh and its bounds stay as they were.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine) { }
	}
	public struct CombineInstance { public Mesh mesh { get; set; } public Matrix4x4 transform { get; set; } }

	public class Renderer : Component
	{
		Material[] mats;
		Material[] Own => mats ??= new[] { new Material(gameObject != null && gameObject.blank) };
		public bool enabled { get; set; } = true;
		public Material material { get { return Own.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
		/// <summary>
		/// Both properties give the same object here, where Unity's material getter gives the
		/// renderer its own copy of the shared material.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return Own; } set { mats = value ?? new Material[0]; } }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }

	public class Camera : Behaviour
	{
		/// <summary>
		/// With no enabled camera tagged MainCamera this falls back to any enabled camera, where
		/// Unity returns null.
		/// </summary>
		public static Camera main { get { var all = FindObjectsOfType<Camera>(); return Array.Find(all, c => c.enabled && c.CompareTag("MainCamera")) ?? Array.Find(all, c => c.enabled); } }
		public static Camera current => main;
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public void Render() { }
		/// <summary>
		/// These hand back a default ray and the point unchanged, where Unity projects through the
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return p; }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return p; }
	}

	public class Light : Behaviour { public LightShadows shadows { get; set; } }

	public static class QualitySettings { public static float shadowDistance { get; set; } = 40f; }

	public static class Graphics
	{
		public static void CopyTexture(Texture src, Texture dst) { if (src is Texture2D s && dst is Texture2D d) d.SetPixels(s.GetPixels()); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class GUIStyleState { public Color textColor { get; set; } }
	public class GUIStyle { public GUIStyleState normal { get; } = new GUIStyleState(); }
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return false; }
	}

	public class ParticleSystem : Component
	{
		public class MinMaxCurve
		{
			public float constantMax { get; set; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve { constantMax = constant }; }
		}
		public class MinMaxGradient
		{
			public Color color { get; set; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient { color = color }; }
		}
		public class MainModule { public MinMaxGradient startColor { get; set; } = Color.white; }
		public class EmissionModule
		{
			public bool enabled { get; set; } = true;
			public MinMaxCurve rate { get; set; } = 10f;
		}
		public class ShapeModule { public float radius { get; set; } = 1f; }

		public MainModule main { get; } = new MainModule();
		public EmissionModule emission { get; } = new EmissionModule();
		public ShapeModule shape { get; } = new ShapeModule();
		public Color startColor { get { return main.startColor.color; } set { main.startColor = value; } }
		public void Emit(int count) { }
	}
}

// A stand-in of the Unity engine: cameras, textures, materials, renderers, particles, animators, terrains and
// gizmos. No renderer: they hold their values and draw nothing; Texture2D is a real pixel buffer that encodes a PNG.
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5, depth, aspect = 16f / 9f;
		public bool orthographic;
		public int cullingMask = -1;
		public RenderTexture targetTexture;

		/// <summary>
		/// Unity's Camera.main considers only enabled cameras tagged MainCamera; this stub takes
		/// the object the tag lookup returns and gives its Camera whether that camera is enabled or
		/// not, or null when that object has none.
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		// Draws nothing; the camera object's OnPostRender runs, as a coroutine where it returns one.
		public void Render()
		{
			foreach (Component c in gameObject.components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				object r = StandInHost.CallMethod(c, "OnPostRender");
				if (r is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
			}
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public sealed class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		/// <summary>
		/// The format and mipmap arguments are ignored. Every texture keeps one Color per pixel and
		/// encodes as 8-bit RGBA, unlike Unity, where the format decides how the pixels are stored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			base.width = width;
			base.height = height;
			pixels = new Color[width * height];
		}


		// Nothing is rendered: the pixels read are blank.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height && destY + y < height; y++)
				for (int x = 0; x < (int)source.width && destX + x < width; x++)
					pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0);
		}
		public void Apply() { }

		public byte[] EncodeToPNG()
		{
			var raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw.WriteByte(ToByte(c.r)); raw.WriteByte(ToByte(c.g)); raw.WriteByte(ToByte(c.b)); raw.WriteByte(ToByte(c.a));
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			var png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var header = new byte[13];
			BigEndian(header, 0, width); BigEndian(header, 4, height);
			header[8] = 8; header[9] = 6;
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte ToByte(float f) { return (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255); }
		static void BigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static void Chunk(Stream s, string type, byte[] data)
		{
			var len = new byte[4];
			BigEndian(len, 0, data.Length);
			s.Write(len, 0, 4);
			var body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			s.Write(body, 0, body.Length);
			var crc = new byte[4];
			BigEndian(crc, 0, (int)Crc32(body));
			s.Write(crc, 0, 4);
		}

		static uint Crc32(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}
	}

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
	}

	public sealed class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// Only the colour and the name are copied. Unity's copy constructor also copies the shader
		/// and all the other properties.
		/// </summary>
		public Material(Material source) { if (source != null) { color = source.color; name = source.name; } }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public sealed class ParticleSystem : Component
	{
		public float emissionRate = 10;
		/// <summary>
		/// Does nothing, unlike Unity, which advances the particle simulation by t seconds.
		/// </summary>
		public void Simulate(float t) { }
	}

	// Unity 4's legacy particles.
	public sealed class ParticleEmitter : Component
	{
		public void Simulate(float t) { }
	}

	public sealed class Animator : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public enum DetailRenderMode { GrassBillboard = 0, VertexLit = 1, Grass = 2 }

	[Serializable]
	public sealed class DetailPrototype
	{
		public DetailRenderMode renderMode = DetailRenderMode.Grass;
	}

	[Serializable]
	public sealed class SplatPrototype
	{
		public Texture2D texture;
	}

	public sealed class TerrainData : Object
	{
		public DetailPrototype[] detailPrototypes = new DetailPrototype[0];
		SplatPrototype[] splats = new SplatPrototype[0];
		float[,,] alphamaps = new float[0, 0, 0];

		public int alphamapWidth { get { return alphamaps.GetLength(0); } }
		public int alphamapHeight { get { return alphamaps.GetLength(1); } }
		public int alphamapLayers { get { return alphamaps.GetLength(2); } }

		public SplatPrototype[] splatPrototypes
		{
			get { return splats; }
			set
			{
				splats = value;
				if (alphamaps.GetLength(2) != value.Length) alphamaps = new float[Math.Max(alphamapWidth, 1), Math.Max(alphamapHeight, 1), value.Length];
			}
		}

		public float[,,] GetAlphamaps(int x, int y, int width, int height)
		{
			var map = new float[width, height, alphamapLayers];
			for (int i = 0; i < width; i++)
				for (int j = 0; j < height; j++)
					for (int k = 0; k < alphamapLayers; k++) map[i, j, k] = alphamaps[x + i, y + j, k];
			return map;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			// Unity keeps the alphamap resolution fixed. This stub instead replaces the whole map
			// with a new zeroed one whenever the layer count differs or the block reaches past an
			// edge, so earlier weights are lost. For example, writing a 2×2 block at (3,3) into a
			// 4×4 map gives a 5×5 map holding only that block.
			if (alphamaps.GetLength(2) != map.GetLength(2) || alphamapWidth < x + map.GetLength(0) || alphamapHeight < y + map.GetLength(1))
			{
				var bigger = new float[Math.Max(alphamapWidth, x + map.GetLength(0)), Math.Max(alphamapHeight, y + map.GetLength(1)), map.GetLength(2)];
				alphamaps = bigger;
			}
			for (int i = 0; i < map.GetLength(0); i++)
				for (int j = 0; j < map.GetLength(1); j++)
					for (int k = 0; k < map.GetLength(2); k++) alphamaps[x + i, y + j, k] = map[i, j, k];
		}
	}

	public sealed class Terrain : Behaviour
	{
		public TerrainData terrainData;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void FlexibleSpace() { }
	}
}

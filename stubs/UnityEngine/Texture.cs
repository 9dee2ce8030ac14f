// Stand-in for Unity's Texture, Texture2D, Sprite and TextAsset (images decoded with StbImageSharp), not Unity itself.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public virtual int width { get => m_Width; set => m_Width = value; }
		public virtual int height { get => m_Height; set => m_Height = value; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}

	public class Texture2D : Texture
	{
		// RGBA, row 0 at the bottom as in Unity.
		Color32[] m_Pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; m_Pixels = new Color32[width * height]; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { format = textureFormat; }
		internal override Object CloneAsset() { Texture2D t = (Texture2D)base.CloneAsset(); t.m_Pixels = (Color32[])m_Pixels.Clone(); return t; }

		public bool LoadImage(byte[] data) => LoadImage(data, false);
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null) return false;
			m_Width = img.Width;
			m_Height = img.Height;
			m_Pixels = new Color32[m_Width * m_Height];
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					int s = ((m_Height - 1 - y) * m_Width + x) * 4;
					m_Pixels[y * m_Width + x] = new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]);
				}
			return true;
		}
		public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color; }
		public Color[] GetPixels() { Color[] r = new Color[m_Pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i]; return r; }
		public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i]; }
		public Color32[] GetPixels32() => (Color32[])m_Pixels.Clone();
		public void SetPixels32(Color32[] colors) { Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length)); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = new Color32[width * height]; return true; }
		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < 16; i++) t.m_Pixels[i] = Color.white; return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < 16; i++) t.m_Pixels[i] = Color.black; return t; } }
	}

	public enum SpriteMeshType { FullRect, Tight }

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
			=> new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture != null ? texture.name : "" };
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit);
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Bytes = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}
		public byte[] bytes => (byte[])m_Bytes.Clone();
		public override string ToString() => text;
	}
}

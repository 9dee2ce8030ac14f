// Stand-in for Unity's Texture, Texture2D, Sprite and TextAsset (images decoded with StbImageSharp), not Unity itself.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public virtual int width => m_Width;
		public virtual int height => m_Height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

		public bool LoadImage(byte[] data)
		{
			ImageResult img;
			try { img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			if (img == null) return false;
			// Only the decoded size is kept and the pixels are dropped, unlike Unity, which loads
			// them into the texture.
			m_Width = img.Width;
			m_Height = img.Height;
			return true;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// Rect, pivot and pixelsPerUnit are ignored in this stub, unlike Unity.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
			=> new Sprite { texture = texture, name = texture != null ? texture.name : "" };
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes; this.name = name; }
		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}
		public override string ToString() => text;
	}
}

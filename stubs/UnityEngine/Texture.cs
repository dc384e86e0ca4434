// Stand-in for the game engine (UnityEngine): Texture2D with real pixels (PNG decoding by StbImageSharp) and Sprite.
using System;
using StbImageSharp;

namespace UnityEngine
{
	public enum TextureFormat
	{
		RGBA32 = 4,
		ETC_RGB4 = 34
	}

	public enum FilterMode
	{
		Bilinear = 1,
		Trilinear
	}

	public enum TextureWrapMode
	{
		Repeat
	}

	public class Texture : Object
	{
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
	}

	// Pixels are kept as RGBA bytes, row 0 at the bottom as in the engine.
	public class Texture2D : Texture
	{
		private int w;
		private int h;
		private Color32[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
		{
			w = width;
			h = height;
			pixels = new Color32[width * height];
		}

		public int width
		{
			get { return w; }
		}

		public int height
		{
			get { return h; }
		}

		// Decodes a PNG (or other image StbImageSharp reads); the texture takes the image's size.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
				return false;
			ImageResult img;
			try
			{
				img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			w = img.Width;
			h = img.Height;
			pixels = new Color32[w * h];
			for (int y = 0; y < h; y++)
			{
				int src = (h - 1 - y) * w * 4;
				for (int x = 0; x < w; x++, src += 4)
					pixels[y * w + x] = new Color32(img.Data[src], img.Data[src + 1], img.Data[src + 2], img.Data[src + 3]);
			}
			return true;
		}

		public Color[] GetPixels()
		{
			var result = new Color[pixels.Length];
			for (int i = 0; i < pixels.Length; i++)
				result[i] = pixels[i];
			return result;
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length && i < colors.Length; i++)
				pixels[i] = colors[i];
		}

		// Nothing to upload: the pixels set are the texture's pixels at once.
		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		private Sprite()
		{
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite
			{
				texture = texture,
				rect = rect
			};
		}
	}
}

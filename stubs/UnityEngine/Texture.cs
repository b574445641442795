// Stand-in for the engine's textures, sprites and resources (not the engine itself): only what the
// game's scripts call. Nothing is drawn, so what a texture reads from a render target is blank.
using System;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		// RGBA, four bytes a pixel.
		private byte[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 4];
		}

		// Copies the blank picture of the active render target: opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
			{
				for (int x = destX; x < Math.Min(width, destX + (int)source.width); x++)
				{
					int i = (y * width + x) * 4;
					pixels[i] = pixels[i + 1] = pixels[i + 2] = 0;
					pixels[i + 3] = 255;
				}
			}
		}

		public void Apply(bool updateMipmaps = true)
		{
		}

		public byte[] EncodeToJPG(int quality = 75)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WriteJpg(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
				return stream.ToArray();
			}
		}

		// Takes the size of the decoded image; false when the data is not an image.
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try
			{
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			width = image.Width;
			height = image.Height;
			pixels = image.Data;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public static class Resources
	{
		// The art is not shipped: a sprite is a blank 1 x 1 placeholder named after its path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(Sprite))
			{
				return null;
			}
			Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
			sprite.name = path;
			return sprite;
		}
	}
}

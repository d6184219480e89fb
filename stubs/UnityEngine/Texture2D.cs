// Stand-in for Unity's Texture2D: a real Color[] pixel buffer, rows from the bottom up as in Unity; LoadImage
// decodes PNG/JPEG bytes (StbImageSharp).
using System;
using StbImageSharp;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			if (width <= 0 || height <= 0) throw new ArgumentException("Texture2D size must be positive");
			texWidth = width;
			texHeight = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > texWidth || y + blockHeight > texHeight)
				throw new ArgumentException("Texture rectangle is out of bounds");
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(pixels, (y + row) * texWidth + x, block, row * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("SetPixels: size of data to be filled was larger than the texture");
			Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>
		/// Unity uploads the pixels to the GPU here; this stub keeps only the pixel array, so both
		/// Apply calls do nothing.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		// As in Unity, a size of 0 is allowed (an empty texture); a negative one is refused.
		public bool Resize(int width, int height)
		{
			if (width < 0 || height < 0) return false;
			texWidth = width;
			texHeight = height;
			pixels = new Color[width * height];
			return true;
		}

		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				if (data == null || data.Length == 0) return false;
				image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			if (image == null || image.Width <= 0 || image.Height <= 0) return false;
			texWidth = image.Width;
			texHeight = image.Height;
			pixels = new Color[texWidth * texHeight];
			var d = image.Data;
			for (int row = 0; row < texHeight; row++)
			{
				int src = (texHeight - 1 - row) * texWidth * 4;
				int dst = row * texWidth;
				for (int col = 0; col < texWidth; col++, src += 4)
					pixels[dst + col] = new Color(d[src] / 255f, d[src + 1] / 255f, d[src + 2] / 255f, d[src + 3] / 255f);
			}
			return true;
		}
	}
}

// A stand-in for the Unity engine: textures kept as pixels in memory, materials, and assets read from a Resources folder.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1,
	}

	public enum TextureFormat
	{
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public class Texture : Object
	{
		public int width { get; protected set; }

		public int height { get; protected set; }

		public int anisoLevel { get; set; } = 1;

		public float mipMapBias { get; set; }

		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

		public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
	}

	/// <summary>
	/// Keeps its pixels in memory, eight bits a channel as the engine does; row 0 is the bottom row.
	/// Nothing is uploaded or drawn.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		private static uint[] crcTable;

		private Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		private Color[] Pixels => pixels ??= new Color[Math.Max(0, width * height)];

		/// <summary>
		/// Takes the size from a PNG's header; the pixels start out clear, as nothing decodes the image
		/// data here. Data that is not a PNG gives false and an 8x8 texture, as in the engine.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			pixels = null;
			bool png = data != null && data.Length >= 24 && data.AsSpan(0, 8).SequenceEqual(PngSignature)
				&& data[12] == (byte)'I' && data[13] == (byte)'H' && data[14] == (byte)'D' && data[15] == (byte)'R';
			width = png ? ReadBigEndian(data, 16) : 8;
			height = png ? ReadBigEndian(data, 20) : 8;
			return png;
		}

		/// <summary>Nothing to upload: the pixels already hold what was set.</summary>
		public void Apply()
		{
		}

		public Color GetPixel(int x, int y)
		{
			int index = IndexOf(x, y);
			return index < 0 ? Color.clear : Pixels[index];
		}

		public void SetPixel(int x, int y, Color color)
		{
			int index = IndexOf(x, y);
			if (index >= 0)
			{
				Pixels[index] = Quantize(color);
			}
		}

		public Color[] GetPixels() => (Color[])Pixels.Clone();

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					block[j * blockWidth + i] = GetPixel(x + i, y + j);
				}
			}
			return block;
		}

		public void SetPixels(Color[] colors) => SetPixels(0, 0, width, height, colors);

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length < blockWidth * blockHeight)
			{
				throw new ArgumentException("Array size must be at least width*height");
			}
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
				}
			}
		}

		/// <summary>An 8-bit RGBA PNG of the pixels, top row first.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] row = new byte[1 + width * 4];
				for (int y = height - 1; y >= 0; y--)
				{
					for (int x = 0; x < width; x++)
					{
						Color c = Pixels[y * width + x];
						row[1 + x * 4] = ToByte(c.r);
						row[2 + x * 4] = ToByte(c.g);
						row[3 + x * 4] = ToByte(c.b);
						row[4 + x * 4] = ToByte(c.a);
					}
					zlib.Write(row, 0, row.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(PngSignature, 0, PngSignature.Length);
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, width);
			WriteBigEndian(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", raw.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Outside the texture, the wrap mode picks the pixel: clamped to the edge or repeated.</summary>
		private int IndexOf(int x, int y)
		{
			if (width <= 0 || height <= 0)
			{
				return -1;
			}
			if (wrapMode == TextureWrapMode.Clamp)
			{
				x = Math.Clamp(x, 0, width - 1);
				y = Math.Clamp(y, 0, height - 1);
			}
			else
			{
				x = (x % width + width) % width;
				y = (y % height + height) % height;
			}
			return y * width + x;
		}

		private static byte ToByte(float v) => (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);

		private static Color Quantize(Color c) => new Color(ToByte(c.r) / 255f, ToByte(c.g) / 255f, ToByte(c.b) / 255f, ToByte(c.a) / 255f);

		private static int ReadBigEndian(byte[] data, int offset) => data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3];

		private static void WriteBigEndian(byte[] data, int offset, int value)
		{
			data[offset] = (byte)(value >> 24);
			data[offset + 1] = (byte)(value >> 16);
			data[offset + 2] = (byte)(value >> 8);
			data[offset + 3] = (byte)value;
		}

		private static void WriteChunk(Stream png, string type, byte[] body)
		{
			byte[] head = new byte[8];
			WriteBigEndian(head, 0, body.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
			crc = Crc(crc, body, 0, body.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteBigEndian(tail, 0, (int)crc);
			png.Write(head, 0, head.Length);
			png.Write(body, 0, body.Length);
			png.Write(tail, 0, tail.Length);
		}

		private static uint Crc(uint crc, byte[] data, int offset, int count)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
					{
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					}
					table[n] = c;
				}
				crcTable = table;
			}
			for (int i = offset; i < offset + count; i++)
			{
				crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
			}
			return crc;
		}
	}

	public sealed class Shader : Object
	{
		internal Shader()
		{
		}
	}

	public sealed class Material : Object
	{
		/// <summary>Makes a material from shader source; the stand-in keeps no shader code.</summary>
		public Material(string contents)
		{
			shader = new Shader();
		}

		public Shader shader { get; }

		/// <summary>Nothing is drawn, so there is no pass to set up; the call succeeds.</summary>
		public bool SetPass(int pass) => true;
	}

	public sealed class TextAsset : Object
	{
		internal TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] bytes { get; }
	}

	/// <summary>
	/// Loads assets from the Resources folder beside the running program: a path names a file without
	/// its extension. A picture (.png) loads as a Texture2D, any other file as a TextAsset. Where no such
	/// asset exists, Load gives null.
	/// </summary>
	public static class Resources
	{
		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			path = path.TrimStart('/');
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? string.Empty);
			if (!Directory.Exists(folder))
			{
				return null;
			}
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				Object asset;
				if (Path.GetExtension(file).Equals(".png", StringComparison.OrdinalIgnoreCase))
				{
					Texture2D texture = new Texture2D(0, 0);
					texture.LoadImage(File.ReadAllBytes(file));
					asset = texture;
				}
				else
				{
					asset = new TextAsset(File.ReadAllBytes(file));
				}
				if (systemTypeInstance.IsInstanceOfType(asset))
				{
					asset.name = Path.GetFileName(path);
					return asset;
				}
			}
			return null;
		}

		/// <summary>Nothing is held apart from what the scripts reference, so there is nothing to unload.</summary>
		public static void UnloadUnusedAssets()
		{
		}
	}
}

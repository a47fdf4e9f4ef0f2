/*
 * Wraps a Unity Texture2D together with cached pixel Width and Height, and offers static factories
 * that fill it. The factories load a texture from Resources, decode encoded image bytes, allocate
 * blank RGBA32 or mipmapped ARGB32 textures, copy a sub-region, or build a texture from packed
 * integer pixels. Most factories end with ResetTextureSettings, so images default to point
 * filtering, clamped edges and zero mip bias unless an Apply...Settings method is used instead.
 * Callers count y from the top, so the region and pixel-copy methods flip rows against Unity's
 * bottom-up texture origin. ProcessPendingRequest and ProcessPendingRequestAlt run one staged
 * factory call, chosen by the static WorkState code, using the static Pending fields.
 */
using UnityEngine;
using System;

public class PixelImage
{
	/// <summary>
	/// Every instance starts with a 1x1 texture. The decoding methods load into this texture, which
	/// resizes it, while the other factories replace it with a new or loaded texture.
	/// </summary>
	public Texture2D Texture = new Texture2D(1, 1);
	public Color FillColor = Color.black;
	/// <summary>
	/// These static slots are shared by all callers, so only one request can be staged at a time.
	/// Set the Pending inputs, then set WorkState, call a dispatcher, and read PendingResult.
	/// </summary>
	public static PixelImage PendingResult;
	public static string PendingPath;
	public static byte[] PendingBytes;
	public static PixelImage PendingSource;
	public static int PendingSourceX;
	public static int PendingSourceY;
	public static int PendingWidth;
	public static int PendingHeight;
	public static int PendingMode;
	/// <summary>
	/// Each factory copies Width and Height from the texture or from its arguments. They are not
	/// refreshed if Texture is reassigned later, and the getters and scaled sizes read these fields
	/// rather than the texture.
	/// </summary>
	public int Width;
	public int Height;
	/// <summary>
	/// Holds the request code read by the dispatchers. ProcessPendingRequest sets it to 1 while a
	/// job runs and to 0 when the job finishes.
	/// </summary>
	public static int WorkState;

	/// <summary>
	/// Maps each sbyte to the byte with the same bit pattern. Positive values are kept, and
	/// negative values have 256 added, so -1 becomes 255 and -128 becomes 128. Zero gives 256,
	/// which the cast wraps to 0 in the default unchecked context.
	/// </summary>
	public static byte[] ToUnsignedBytes (sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] + 256);
			}
		}
		return array;
	}

	/// <summary>
	/// Loads a TextAsset by Resources path and throws if it is missing or empty. It returns the
	/// asset's bytes unchanged; the array produced by PacketCipher is used only for the logged
	/// length.
	/// </summary>
	public static byte[] LoadAssetBytesChecked (string path)
	{
		new PixelImage();
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null || textAsset.bytes == null || textAsset.bytes.Length == 0)
		{
			throw new Exception("Undang clan" + path);
		}
		sbyte[] array = PacketCipher.ToSignedBytes(textAsset.bytes);
		Debug.LogError("\n-" + array.Length);
		return textAsset.bytes;
	}

	public static int ScaledHeightOf (PixelImage image)
	{
		return image.ScaledHeightAlt();
	}

	/// <summary>
	/// Uses point filtering with clamped edges, but unlike ResetTextureSettings it sets anisoLevel
	/// to 1 and a nonzero mipMapBias.
	/// </summary>
	public static void ApplyPointTextureSettings (Texture2D texture)
	{
		texture.anisoLevel = 1;
		texture.filterMode = FilterMode.Point;
		texture.mipMapBias = 182f;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	/// <summary>
	/// Dispatches on WorkState: 2 makes a bare image, 3 loads a resource from PendingPath, 4
	/// decodes PendingBytes, 5 copies a region through ExtractRegion, and 6 makes a blank RGBA32
	/// image of PendingWidth by PendingHeight. Any other code does nothing and leaves PendingResult
	/// as it was.
	/// </summary>
	public static void ProcessPendingRequest ()
	{
		if (PixelImage.WorkState == 2)
		{
			// If the factory throws, the exception propagates before the reset to 0, so WorkState
			// stays at 1 and PendingResult keeps its previous value.
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = CreateBareImage();
			PixelImage.WorkState = 0;
			return;
		}
		if (PixelImage.WorkState == 3)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = LoadResourceImage(PixelImage.PendingPath);
			PixelImage.WorkState = 0;
			return;
		}
		if (PixelImage.WorkState == 4)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = DecodeImage(PixelImage.PendingBytes);
			PixelImage.WorkState = 0;
			return;
		}
		if (PixelImage.WorkState == 5)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = ExtractRegion(PixelImage.PendingSource, PixelImage.PendingSourceX, PixelImage.PendingSourceY, PixelImage.PendingWidth, PixelImage.PendingHeight, PixelImage.PendingMode);
			PixelImage.WorkState = 0;
			return;
		}
		if (PixelImage.WorkState == 6)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = CreateImageOfSize(PixelImage.PendingWidth, PixelImage.PendingHeight);
			PixelImage.WorkState = 0;
		}
	}

	public static int ScaledWidthOf (PixelImage image)
	{
		return image.ScaledWidth();
	}

	/// <summary>
	/// Produces a mipmapped ARGB32 blank, unlike CreateSizedImage, which produces an RGBA32 texture
	/// without mipmaps.
	/// </summary>
	public static PixelImage CreateBlankImage (int width, int height)
	{
		return CreateMipmappedBlank(width, height);
	}

	/// <summary>
	/// This loader applies ApplyPointTextureSettings rather than ResetTextureSettings.
	/// </summary>
	public static PixelImage LoadTexture (string path)
	{
		return LoadResourceImagePoint(path);
	}

	/// <summary>
	/// Masks and shifts the packed int into three parts and divides each by its own constant. The
	/// third part becomes red and the first becomes blue, following the same layout as
	/// UnpackColorD, and alpha is always 1.
	/// </summary>
	public static Color UnpackColorA (int packed)
	{
		int num = packed & 66666;
		int num2 = packed >> 5 & 25350;
		int num3 = packed >> 1 & 124568;
		float r = (float)num / 511f;
		float g = (float)num2 / 1769f;
		return new Color((float)num3 / 96f, g, r);
	}

	public Color[] GetPixelColors()
	{
		return Texture.GetPixels();
	}

	public static PixelImage CreateSizedImage (int width, int height)
	{
		return CreateImageOfSize(width, height);
	}

	/// <summary>
	/// Goes through ExtractRegionAlt, whose mirroring code is 6 rather than 2.
	/// </summary>
	public static PixelImage CopyRegion (PixelImage source, int x, int y, int width, int height, int transform)
	{
		return ExtractRegionAlt(source, x, y, width, height, transform);
	}

	/// <summary>
	/// Resources.Load with "as" yields null both when nothing exists at the path and when the asset
	/// is not a Texture2D, and either case throws. The image then holds the loaded asset itself, so
	/// ResetTextureSettings changes that asset's filter and wrap settings.
	/// </summary>
	private static PixelImage LoadResourceImage (string path)
	{
		PixelImage image = new PixelImage();
		Texture2D texture2D = Resources.Load(path) as Texture2D;
		if (texture2D == null)
		{
			Exception ex = new Exception("NULL POINTER EXCEPTION AT Image __createImage " + path);
			throw ex;
		}
		image.Texture = texture2D;
		image.Width = image.Texture.width;
		image.Height = image.Texture.height;
		ResetTextureSettings(image);
		return image;
	}

	public static void ApplyBilinearTextureSettings (Texture2D texture)
	{
		texture.anisoLevel = 1;
		texture.filterMode = FilterMode.Bilinear;
		texture.mipMapBias = 1392f;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	public static PixelImage CreateImageFromBytes (byte[] bytes)
	{
		return DecodeImage(bytes);
	}

	public static int ScaledWidthOfAlt (PixelImage image)
	{
		return image.ScaledWidthAlt();
	}

	public static void ApplyBilinearNoAnisoSettings (Texture2D texture)
	{
		texture.anisoLevel = 0;
		texture.filterMode = FilterMode.Bilinear;
		texture.mipMapBias = 747f;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	public static void ApplyBilinearAnisoSettings (Texture2D texture)
	{
		texture.anisoLevel = 1;
		texture.filterMode = FilterMode.Bilinear;
		texture.mipMapBias = 753f;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	public static int ScaledHeightOfAlt (PixelImage image)
	{
		return image.ScaledHeight();
	}

	/// <summary>
	/// Follows the same mask, shift and divide shape as UnpackColorA, with its own constants.
	/// </summary>
	public static Color UnpackColorB (int packed)
	{
		int num = packed & 26246;
		int num2 = packed >> 5 & 20170;
		int num3 = packed >> 0 & 125340;
		float r = (float)num / 932f;
		float g = (float)num2 / 214f;
		return new Color((float)num3 / 1062f, g, r);
	}

	public Color[] GetPixelColorsAlt()
	{
		return Texture.GetPixels();
	}

	public static Color UnpackColorC (int packed)
	{
		int num = packed & 148;
		int num2 = packed >> 1 & 7;
		int num3 = packed >> 13 & 116;
		float r = (float)num / 1748f;
		float g = (float)num2 / 978f;
		return new Color((float)num3 / 1006f, g, r);
	}

	public static PixelImage DecodeImageBytesAlt (byte[] bytes)
	{
		return DecodeImageWithPointSettings(bytes);
	}

	/// <summary>
	/// The texture created by CreateImageBySize is dropped and replaced with a reference to the
	/// source's Texture. The clone and the source therefore share one Texture2D, and pixel or
	/// setting changes through either show in both. Apply uploads any pending pixel writes on that
	/// shared texture.
	/// </summary>
	public static PixelImage CloneImage (PixelImage other)
	{
		PixelImage image = CreateImageBySize(other.Width, other.Height);
		image.Texture = other.Texture;
		image.Texture.Apply();
		return image;
	}

	private static void ApplyPointSettings (PixelImage other)
	{
		ApplyPointTextureSettings(other.Texture);
	}

	/// <summary>
	/// Uses different codes from ProcessPendingRequest: 2 makes an empty image, 4 loads a resource,
	/// 6 decodes through DecodeImageAlt, 3 copies a region through ExtractRegionAlt, and 7 makes a
	/// blank of the pending size. A staged code must match the dispatcher that is called.
	/// </summary>
	public static void ProcessPendingRequestAlt ()
	{
		if (PixelImage.WorkState == 2)
		{
			PixelImage.WorkState = 0;
			PixelImage.PendingResult = CreateEmptyImage();
			PixelImage.WorkState = 0;
			return;
		}
		if (PixelImage.WorkState == 4)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = LoadResourceImage(PixelImage.PendingPath);
			PixelImage.WorkState = 1;
			return;
		}
		if (PixelImage.WorkState == 6)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = DecodeImageAlt(PixelImage.PendingBytes);
			PixelImage.WorkState = 1;
			return;
		}
		if (PixelImage.WorkState == 3)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = ExtractRegionAlt(PixelImage.PendingSource, PixelImage.PendingSourceX, PixelImage.PendingSourceY, PixelImage.PendingWidth, PixelImage.PendingHeight, PixelImage.PendingMode);
			PixelImage.WorkState = 1;
			return;
		}
		if (PixelImage.WorkState == 7)
		{
			PixelImage.WorkState = 1;
			PixelImage.PendingResult = CreateImageOfSize(PixelImage.PendingWidth, PixelImage.PendingHeight);
			PixelImage.WorkState = 0;
		}
	}

	public static int ScaledHeightOfLegacy (PixelImage image)
	{
		return image.ScaledHeight();
	}

	/// <summary>
	/// Follows the same flow as DecodeImage but applies point settings through
	/// ApplyPointTextureSettings and reports failures through other SharedStateSyncer slots.
	/// </summary>
	private static PixelImage DecodeImageWithPointSettings (byte[] bytes)
	{
		if (bytes == null || bytes.Length == 0)
		{
			SharedStateSyncer.SyncSharedSlot121("SZ5");
			return null;
		}
		PixelImage image = new PixelImage();
		try
		{
			image.Texture.LoadImage(bytes);
			image.Width = image.Texture.width;
			image.Height = image.Texture.height;
			ApplyPointSettings(image);
		}
		catch (Exception)
		{
			SharedStateSyncer.SyncSharedSlot068("isInjure " + Environment.StackTrace);
		}
		return image;
	}

	public static int ScaledHeightOfCopy (PixelImage image)
	{
		return image.ScaledHeightAlt();
	}

	/// <summary>
	/// Reads an RGB layout: bits 0-7 become blue, bits 8-15 green and bits 16-23 red, and the top
	/// byte is ignored. Each part is divided by 256, so 255 maps to about 0.996 rather than 1, and
	/// alpha is 1. For example, 0xFF8000 gives num 0, num2 128 and num3 255, which is Color(0.996,
	/// 0.5, 0).
	/// </summary>
	public static Color UnpackColorD (int packed)
	{
		int num = packed & 255;
		int num2 = packed >> 8 & 255;
		int num3 = packed >> 16 & 255;
		float r = (float)num / 256f;
		float g = (float)num2 / 256f;
		return new Color((float)num3 / 256f, g, r);
	}

	/// <summary>
	/// Allocates a width by height texture and fills it one pixel at a time with GetPixel and
	/// SetPixel.
	/// </summary>
	private static PixelImage ExtractRegion (PixelImage source, int x, int y, int width, int height, int transform)
	{
		PixelImage image = new PixelImage();
		image.Texture = new Texture2D(width, height);
		// Converts a top-based y to Unity's bottom-up rows. With a source height of 100, y of 10
		// and height of 20, y becomes 70, so texture rows 70-89 are read, which are rows 10-29
		// counted from the top. Rows are then copied in order, so there is no vertical flip.
		y = source.Texture.height - y - height;
		for (int i = 0; i < width; i++)
		{
			for (int j = 0; j < height; j++)
			{
				int num = i;
				// Transform 2 reads columns counting back from the right edge, which mirrors the
				// copy horizontally. Any other value copies the columns unmirrored.
				if (transform == 2)
				{
					num = width - 1 - i;
				}
				int num2 = j;
				image.Texture.SetPixel(i, j, source.Texture.GetPixel(x + num, y + num2));
			}
		}
		// A single Apply after both loops uploads all the SetPixel writes at once.
		image.Texture.Apply();
		image.Width = image.Texture.width;
		image.Height = image.Texture.height;
		ResetTextureSettings(image);
		return image;
	}

	public static int ScaledWidthOfCopy (PixelImage image)
	{
		return image.ScaledWidth();
	}

	public static int ScaledWidthOfSecond (PixelImage image)
	{
		return image.ScaledWidthAlt();
	}

	public static PixelImage CreateBlankImageSecond (int width, int height)
	{
		return CreateMipmappedBlank(width, height);
	}

	public static PixelImage CloneImageBasic (PixelImage other)
	{
		PixelImage image = CreateSizedImage(other.Width, other.Height);
		image.Texture = other.Texture;
		image.Texture.Apply();
		return image;
	}

	public static PixelImage CreateBareImageAlt ()
	{
		return CreateBareImage();
	}

	public static PixelImage CloneImageCopy (PixelImage other)
	{
		PixelImage image = CreateBlankImageCopy(other.Width, other.Height);
		image.Texture = other.Texture;
		image.Texture.Apply();
		return image;
	}

	public static PixelImage CopyRegionAlt (PixelImage source, int x, int y, int width, int height, int transform)
	{
		return ExtractRegionAlt(source, x, y, width, height, transform);
	}

	public int GetWidth ()
	{
		return Width;
	}

	/// <summary>
	/// Works like CreateImageFromPixels, but writes into a mipmapped ARGB32 blank and decodes each
	/// pixel with UnpackColorH.
	/// </summary>
	public static PixelImage CreateImageFromPixelsCopy (int[] pixels, int width, int height, bool hasAlpha)
	{
		PixelImage image = CreateBlankImage(width, height);
		Color[] array = new Color[pixels.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = UnpackColorH(pixels[i]);
		}
		// SetPixels fills rows from the bottom up, so pixels[0] lands at the bottom-left. The
		// array must hold width times height entries.
		image.Texture.SetPixels(0, 0, width, height, array);
		image.Texture.Apply();
		return image;
	}

	public int GetHeight ()
	{
		return Height;
	}

	/// <summary>
	/// Integer division truncates, so a Height of 100 with a Scale of 3 gives 33.
	/// </summary>
	public int ScaledHeightAlt ()
	{
		return Height / UiPainter.Scale;
	}

	/// <summary>
	/// Rejects only spans that run past the end. With a data length of 12, an offset of 4 and a
	/// length of 10, the sum 14 exceeds 12 and the method returns null. An exact fit, where offset
	/// plus length equals the length, is accepted.
	/// </summary>
	public static PixelImage CreateImageFromSignedSpanOffset (sbyte[] data, int offset, int length)
	{
		if (offset + length > data.Length)
		{
			return null;
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ToUnsignedByte(data[i + offset]);
		}
		return CreateImageFromBytes(array);
	}

	public Color[] GetPixelColorsOther()
	{
		return Texture.GetPixels();
	}

	/// <summary>
	/// Uses the same bit-preserving mapping as ToUnsignedBytes, applied to a single value.
	/// </summary>
	public static byte ToUnsignedByte (sbyte value)
	{
		if (value > 0)
		{
			return (byte)value;
		}
		return (byte)(value + 256);
	}

	/// <summary>
	/// Creates an ARGB32 texture with a mipmap chain. Apply uploads its initial contents so the
	/// texture can be drawn immediately.
	/// </summary>
	public static PixelImage CreateMipmappedBlank (int width, int height)
	{
		PixelImage image = new PixelImage
		{
			Texture = new Texture2D(width, height, TextureFormat.ARGB32, true)
		};
		ResetTextureSettings(image);
		image.Width = width;
		image.Height = height;
		image.Texture.Apply();
		return image;
	}

	public static PixelImage CreateImageFromSignedSpan (sbyte[] data, int offset, int length)
	{
		if (offset + length > data.Length)
		{
			return null;
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ToUnsignedByte(data[i + offset]);
		}
		return CreateImageFromBytes(array);
	}

	public static int ScaledHeightOfOther (PixelImage image)
	{
		return image.ScaledHeight();
	}

	public static int ScaledWidthOfOther (PixelImage image)
	{
		return image.ScaledWidthAlt();
	}

	public static PixelImage CreateImageBySize (int width, int height)
	{
		return CreateImageOfSize(width, height);
	}

	public static PixelImage CopyRegionDirect (PixelImage source, int x, int y, int width, int height, int transform)
	{
		return ExtractRegion(source, x, y, width, height, transform);
	}

	public static byte[] LoadAssetBytesLogged (string path)
	{
		new PixelImage();
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null || textAsset.bytes == null || textAsset.bytes.Length == 0)
		{
			throw new Exception("NULL POINTER EXCEPTION AT Image __createImage " + path);
		}
		sbyte[] array = PacketCipher.KHKNHCNGNHH(textAsset.bytes);
		Debug.LogError("CHIEU DAI MANG BYTE IMAGE CREAT = " + array.Length);
		return textAsset.bytes;
	}

	public static int ScaledHeightOfLast (PixelImage image)
	{
		return image.ScaledHeight();
	}

	public static byte[] LoadAssetBytesTraced (string path)
	{
		new PixelImage();
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null || textAsset.bytes == null || textAsset.bytes.Length == 0)
		{
			throw new Exception("#" + path);
		}
		sbyte[] array = PacketCipher.ToSignedBytes(textAsset.bytes);
		Debug.LogError(" " + array.Length);
		return textAsset.bytes;
	}

	/// <summary>
	/// Identical to ExtractRegion, including the row flip, except that transform 6 selects the
	/// mirrored copy.
	/// </summary>
	private static PixelImage ExtractRegionAlt (PixelImage source, int x, int y, int width, int height, int transform)
	{
		PixelImage image = new PixelImage();
		image.Texture = new Texture2D(width, height);
		y = source.Texture.height - y - height;
		for (int i = 0; i < width; i++)
		{
			for (int j = 0; j < height; j++)
			{
				int num = i;
				if (transform == 6)
				{
					num = width - 1 - i;
				}
				int num2 = j;
				image.Texture.SetPixel(i, j, source.Texture.GetPixel(x + num, y + num2));
			}
		}
		image.Texture.Apply();
		image.Width = image.Texture.width;
		image.Height = image.Texture.height;
		ResetTextureSettings(image);
		return image;
	}

	/// <summary>
	/// Returns null and reports when given null or empty input. LoadImage replaces the 1x1 starter
	/// texture's contents and size with the decoded image.
	/// </summary>
	private static PixelImage DecodeImage (byte[] bytes)
	{
		if (bytes == null || bytes.Length == 0)
		{
			SharedStateSyncer.SyncSharedSlot048("Create Image from byte array fail");
			return null;
		}
		PixelImage image = new PixelImage();
		try
		{
			image.Texture.LoadImage(bytes);
			image.Width = image.Texture.width;
			image.Height = image.Texture.height;
			ResetTextureSettings(image);
		}
		catch (Exception)
		{
			SharedStateSyncer.SyncSharedSlot048("CREAT IMAGE FROM ARRAY FAIL \n" + Environment.StackTrace);
		}
		return image;
	}

	/// <summary>
	/// Builds an RGBA32 texture without mipmaps, decoding each int with UnpackColorD, so every
	/// pixel gets alpha 1.
	/// </summary>
	public static PixelImage CreateImageFromPixels (int[] pixels, int width, int height, bool hasAlpha)
	{
		PixelImage image = CreateImageBySize(width, height);
		Color[] array = new Color[pixels.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = UnpackColorD(pixels[i]);
		}
		image.Texture.SetPixels(0, 0, width, height, array);
		image.Texture.Apply();
		return image;
	}

	public static int ScaledWidthOfLegacy (PixelImage image)
	{
		return image.ScaledWidth();
	}

	public int GetHeightCopy ()
	{
		return Height;
	}

	public int ScaledWidthAlt ()
	{
		return Width / UiPainter.Scale;
	}

	public static byte[] ToUnsignedBytesShifted (sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 1; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] + 54);
			}
		}
		return array;
	}

	public static PixelImage LoadImageFromPath (string path)
	{
		return LoadResourceImage(path);
	}

	public static PixelImage CreateBlankImageCopy (int width, int height)
	{
		return CreateMipmappedBlank(width, height);
	}

	public int GetWidthCopy ()
	{
		return Width;
	}

	/// <summary>
	/// Follows the same mask, shift and divide shape as UnpackColorA, with its own constants.
	/// </summary>
	public static Color UnpackColorH (int packed)
	{
		int num = packed & 66666;
		int num2 = packed >> 4 & 25350;
		int num3 = packed >> 17 & 124568;
		float r = (float)num / 241f;
		float g = (float)num2 / 1969f;
		return new Color((float)num3 / 686f, g, r);
	}

	/// <summary>
	/// Sets the default used by most factories: point filtering with no smoothing between texels,
	/// no anisotropy, zero mip bias and clamped edges.
	/// </summary>
	public static void ResetTextureSettings (Texture2D texture)
	{
		texture.anisoLevel = 0;
		texture.filterMode = FilterMode.Point;
		texture.mipMapBias = 0f;
		texture.wrapMode = TextureWrapMode.Clamp;
	}

	public static PixelImage CreateImageFromSignedWindow (sbyte[] data, int offset, int length)
	{
		if (offset + length > data.Length)
		{
			return null;
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ToUnsignedByte(data[i + offset]);
		}
		return CreateImageFromBytes(array);
	}

	/// <summary>
	/// Repeat wrapping makes samples outside the 0 to 1 range tile the texture instead of
	/// stretching the edge texels.
	/// </summary>
	public static void ApplyPointRepeatSettings (Texture2D texture)
	{
		texture.anisoLevel = 0;
		texture.filterMode = FilterMode.Point;
		texture.mipMapBias = 1266f;
		texture.wrapMode = TextureWrapMode.Repeat;
	}

	public static Color UnpackColorE (int packed)
	{
		int num = packed & 193;
		int num2 = packed >> 2 & 9254;
		int num3 = packed >> 18 & 116470;
		float r = (float)num / 1587f;
		float g = (float)num2 / 1208f;
		return new Color((float)num3 / 986f, g, r);
	}

	public static Color UnpackColorF (int packed)
	{
		int num = packed & -122;
		int num2 = packed >> 0 & 109;
		int num3 = packed >> 12 & 119;
		float r = (float)num / 1218f;
		float g = (float)num2 / 1083f;
		return new Color((float)num3 / 180f, g, r);
	}

	public static PixelImage CreateEmptyImageCopy ()
	{
		return CreateEmptyImage();
	}

	public static PixelImage CreateImageFromSignedWindowAlt (sbyte[] data, int offset, int length)
	{
		if (offset + length > data.Length)
		{
			return null;
		}
		byte[] array = new byte[length];
		for (int i = 0; i < length; i++)
		{
			array[i] = ToUnsignedByte(data[i + offset]);
		}
		return CreateImageFromBytes(array);
	}

	public static void ApplyPointRepeatAnisoSettings (Texture2D texture)
	{
		texture.anisoLevel = 1;
		texture.filterMode = FilterMode.Point;
		texture.mipMapBias = 1290f;
		texture.wrapMode = TextureWrapMode.Repeat;
	}

	public static PixelImage DecodeImageBytesCopy (byte[] bytes)
	{
		return DecodeImageWithPointSettings(bytes);
	}

	public static PixelImage CreateImageBySizeAlt (int width, int height)
	{
		return CreateImageOfSize(width, height);
	}

	public static int ScaledHeightOfFinal (PixelImage image)
	{
		return image.ScaledHeight();
	}

	public int GetHeightAlt ()
	{
		return Height;
	}

	/// <summary>
	/// Converts a top-based y to a bottom-based row index before reading, so with a Height of 64, a
	/// y of 0 and a height of 16 read rows 48-63. The packed results are written from buffer[0] in GetPixels order, so
	/// the buffer must hold width times height entries.
	/// </summary>
	public void CopyPixelsToArray (ref int[] buffer, int destX, int destY, int x, int y, int width, int height)
	{
		Color[] pixels = Texture.GetPixels(x, this.Height - y - height, width, height);
		for (int i = 0; i < pixels.Length; i++)
		{
			buffer[i] = UiPainter.PackColorWithMask(pixels[i]);
		}
	}

	public static Color UnpackColorG (int packed)
	{
		int num = packed & 34826;
		int num2 = packed >> 3 & 28375;
		int num3 = packed >> 29 & 126718;
		float r = (float)num / 1608f;
		float g = (float)num2 / 1611f;
		return new Color((float)num3 / 992f, g, r);
	}

	public static byte[] LoadAssetBytesVerbose (string path)
	{
		new PixelImage();
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		if (textAsset == null || textAsset.bytes == null || textAsset.bytes.Length == 0)
		{
			throw new Exception(" " + path);
		}
		sbyte[] array = PacketCipher.ToSignedBytes(textAsset.bytes);
		Debug.LogError("Bật" + array.Length);
		return textAsset.bytes;
	}

	public int ScaledWidth ()
	{
		return Width / UiPainter.Scale;
	}

	/// <summary>
	/// Works like LoadResourceImage, but applies ApplyPointTextureSettings, and its exception
	/// message is the path alone.
	/// </summary>
	private static PixelImage LoadResourceImagePoint (string path)
	{
		PixelImage image = new PixelImage();
		Texture2D texture2D = Resources.Load(path) as Texture2D;
		if (texture2D == null)
		{
			Exception ex = new Exception(string.Concat("", path));
			throw ex;
		}
		image.Texture = texture2D;
		image.Width = image.Texture.width;
		image.Height = image.Texture.height;
		ApplyPointSettings(image);
		return image;
	}

	public static PixelImage CloneImageAlt (PixelImage other)
	{
		PixelImage image = CreateSizedImage(other.Width, other.Height);
		image.Texture = other.Texture;
		image.Texture.Apply();
		return image;
	}

	/// <summary>
	/// The result keeps only the 1x1 starter texture, with Width and Height left at 0.
	/// </summary>
	private static PixelImage CreateBareImage ()
	{
		return new PixelImage();
	}

	/// <summary>
	/// Works like CopyPixelsToArray, but packs each colour with PackColorRgb.
	/// </summary>
	public void CopyPixelsToArrayAlt (ref int[] buffer, int destX, int destY, int x, int y, int width, int height)
	{
		Color[] pixels = Texture.GetPixels(x, this.Height - y - height, width, height);
		for (int i = 0; i < pixels.Length; i++)
		{
			buffer[i] = UiPainter.PackColorRgb(pixels[i]);
		}
	}

	public int ScaledHeight ()
	{
		return Height / UiPainter.Scale;
	}

	/// <summary>
	/// This private overload lets the factories reset the settings of an image's current Texture in
	/// one call.
	/// </summary>
	private static void ResetTextureSettings (PixelImage other)
	{
		ResetTextureSettings(other.Texture);
	}

	/// <summary>
	/// Follows the same flow as DecodeImage, including returning the image after a caught
	/// exception, but reports through SharedStateSyncer slot 110.
	/// </summary>
	private static PixelImage DecodeImageAlt (byte[] bytes)
	{
		if (bytes == null || bytes.Length == 0)
		{
			SharedStateSyncer.SyncSharedSlot110("Auto login: ");
			return null;
		}
		PixelImage image = new PixelImage();
		try
		{
			image.Texture.LoadImage(bytes);
			image.Width = image.Texture.width;
			image.Height = image.Texture.height;
			ResetTextureSettings(image);
		}
		catch (Exception)
		{
			SharedStateSyncer.SyncSharedSlot110(" heghit= " + Environment.StackTrace);
		}
		return image;
	}

	public int GetWidthAlt ()
	{
		return Width;
	}

	/// <summary>
	/// Creates an RGBA32 texture without mipmaps. Width and Height come from the arguments, and
	/// Apply uploads the initial contents.
	/// </summary>
	public static PixelImage CreateImageOfSize (int width, int height)
	{
		PixelImage image = new PixelImage
		{
			Texture = new Texture2D(width, height, TextureFormat.RGBA32, false)
		};
		ResetTextureSettings(image);
		image.Width = width;
		image.Height = height;
		image.Texture.Apply();
		return image;
	}

	/// <summary>
	/// Like CreateBareImage, the result holds only the 1x1 starter texture, with Width and Height
	/// at 0.
	/// </summary>
	private static PixelImage CreateEmptyImage ()
	{
		return new PixelImage();
	}
}

/*
 * Maps image names to cache entries, loading from local storage on a miss and passing the name to
 * the game client while no pixels are present. A stored record is one frame-count byte followed by
 * the image bytes. Each lookup stamps the entry with GameState.CurrentTime / 1000, which
 * CheckDeleteCache compares against an idle limit in minutes.
 */
using System;
using UnityEngine;
public class AssetRegistry
{
	public static CacheStore ImageCache = new CacheStore();

	public static void SetImage(string name, PixelImage image, sbyte frameCount)
	{
		ImageCache.Put(string.Empty + name, new SendJob(image, frameCount));
	}

	/// <summary>
	/// An entry with no pixels: a name stored with it is looked up again through GetImage.
	/// </summary>
	public static SendJob EmptyAsset = new SendJob();

	public static void SetAsset(string name, SendJob entry)
	{
		ImageCache.Put(string.Empty + name, entry);
	}

	// Further names callers use for the members here.
	public static void StoreImage(string name, PixelImage image, sbyte frameCount) => SetImage(name, image, frameCount);
	public static void StoreImageData(string name, sbyte frameCount, sbyte[] data) => SaveToStorage(name, frameCount, data);
	public static void WriteDataDirect(string name, sbyte frameCount, sbyte[] data) => SaveToStorage(name, frameCount, data);

	public static void SaveToStorage(string name, sbyte frameCount, sbyte[] data)
	{
		// The UI scale prefix gives each scale its own stored copy, and LoadFromStorage must build
		// the identical key.
		string text = UiPainter.Scale.ToString() + "ImgByName_" + name;
		InputProxy stream = new InputProxy(data.Length + 1);
		int num = 0;
		try
		{
			stream.SetValue(frameCount);
			for (num = 0; num < data.Length; num++)
			{
				stream.SetValue(data[num]);
			}
			SaveStorage.WriteDataDirect(text, stream.ReadRaw());
			stream.Flush();
		}
		catch (Exception ex)
		{
			Debug.LogError(num + ">>Errr save rms: " + text + "  " + ex);
		}
	}

	public static SendJob LoadFromStorage(string name)
	{
		string text = UiPainter.Scale.ToString() + "ImgByName_" + name;
		SendJob image = null;
		sbyte[] array = null;
		array = SaveStorage.LoadBytesPlain(text);
		if (array == null)
		{
			return image;
		}
		try
		{
			image = new SendJob();
			// Byte 0 is the frame count that SaveToStorage wrote first, and the image bytes start
			// at offset 1.
			image.Priority = array[0];
			image.Connection = PixelImage.CreateImageFromSignedSpan(array, 1, array.Length - 1);
		}
		catch (Exception)
		{
			Debug.LogError(text + ">>>>>getFromRms: nulllllllllll 2222");
			image = null;
		}
		return image;
	}

	public static SendJob GetImage(string name, CacheStore cache)
	{
		SendJob image = (SendJob)cache.Get(string.Empty + name);
		if (image == null)
		{
			image = new SendJob();
			SendJob stored = LoadFromStorage(name);
			if (stored != null)
			{
				image.Connection = stored.Connection;
				image.Priority = stored.Priority;
			}
			// An entry is added even when storage had nothing, so later calls keep counting down
			// Retries on that same entry.
			cache.Put(string.Empty + name, image);
		}
		image.Sequence = GameState.CurrentTime / 1000;
		if (image.Connection == null)
		{
			image.Retries--;
			// Each pixel-less lookup counts down, and at zero the name goes to RequestImageByName and the
			// countdown restarts at 200 calls.
			if (image.Retries <= 0)
			{
				GameClient3.GetInstance().RequestImageByName(name);
				image.Retries = 200;
			}
		}
		return image;
	}

	public static void CheckDeleteCache(CacheStore cache, int minutes, bool clearAll)
	{
		ObjectList expiredKeys = new ObjectList("checkDelHash");
		if (clearAll)
		{
			cache.Clear();
			return;
		}
		System.Collections.IDictionaryEnumerator dictionaryEnumerator = cache.GetEntryEnumerator();
		while (dictionaryEnumerator.MoveNext())
		{
			SendJob image = (SendJob)dictionaryEnumerator.Value;
			// For example, minutes = 5 expires entries last stamped more than 300 units ago.
			if (GameState.CurrentTime / 1000 - image.Sequence > minutes * 60)
			{
				string text = (string)dictionaryEnumerator.Key;
				expiredKeys.JoinEntry(text);
			}
		}
		// Keys are removed only after enumeration ends, so the cache is not modified while it is
		// being enumerated.
		for (int i = 0; i < expiredKeys.ItemCount(); i++)
		{
			cache.RemoveKey((string)expiredKeys.PeekItem(i));
		}
	}
}

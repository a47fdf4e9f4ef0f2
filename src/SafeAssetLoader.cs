/*
 * Each static TryLoadAsset method prepends Main.res to the given path and passes the result to one
 * ResourceLoader open method. Any exception from that call becomes a null return. The methods
 * share no state besides reading Main.res, so they can be called in any order, but every caller
 * must test the result for null before using it. Several methods call the same open method and
 * behave alike; the open method each one calls is the only difference between them.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class SafeAssetLoader {
    /// <summary>
    /// Concatenation adds no separator, so path must already be written relative to Main.res. A
    /// null path adds nothing, since C# string concatenation treats null as empty.
    /// </summary>
    public static ResourceLoader TryLoadAsset01(string path)
	{
        path = Main.res + path;
		// The catch covers every exception type, so any failure in the open call yields null
		// rather than propagating to the caller.
		try
		{
			return ResourceLoader.OpenResourceStrict(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	/// <summary>
	/// Uses OpenResourceRaw, as TryLoadAsset04 and TryLoadAsset16 also do.
	/// </summary>
	public static ResourceLoader TryLoadAsset02(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceRaw(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset03(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceBasic(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset04(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceRaw(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset05(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceFast(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset06(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceQuick(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset07(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceLazy(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset08(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceSafe(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset09(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceChecked(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	/// <summary>
	/// The class holds no instance state and all its loaders are static, so no instance is needed
	/// to call them.
	/// </summary>
	public SafeAssetLoader()
	{

	}

	/// <summary>
	/// Same open call as TryLoadAsset06 and TryLoadAsset15.
	/// </summary>
	public static ResourceLoader TryLoadAsset10(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceQuick(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	/// <summary>
	/// Same open call as TryLoadAsset01.
	/// </summary>
	public static ResourceLoader TryLoadAsset11(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceStrict(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset12(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResource(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	/// <summary>
	/// Same open call as TryLoadAsset05.
	/// </summary>
	public static ResourceLoader TryLoadAsset13(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceFast(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset14(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceGuarded(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset15(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceQuick(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset16(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceRaw(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	/// <summary>
	/// Same open call as TryLoadAsset14.
	/// </summary>
	public static ResourceLoader TryLoadAsset17(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceGuarded(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}

	public static ResourceLoader TryLoadAsset18(string path)
	{
        path = Main.res + path;
		try
		{
			return ResourceLoader.OpenResourceSimple(path);
		}
		catch (Exception ex)
		{
			return null;
		} 
	}
}

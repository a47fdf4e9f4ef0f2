// A stand-in for the Unity engine: the namespaces that the game's scripts import but take nothing from, and the iOS device query.
namespace UnityEngine.SceneManagement
{
	/// <summary>Keeps the namespace that the scripts import; they use nothing in it.</summary>
	internal static class NamespaceAnchor
	{
	}
}

namespace UnityEngine.Rendering
{
	/// <summary>Keeps the namespace that the scripts import; they use nothing in it.</summary>
	internal static class NamespaceAnchor
	{
	}
}

namespace UnityEngine.Events
{
	/// <summary>Keeps the namespace that the scripts import; they use nothing in it.</summary>
	internal static class NamespaceAnchor
	{
	}
}

namespace UnityEngine.iOS
{
	public enum DeviceGeneration
	{
		Unknown = 0,
		iPhone = 1,
		iPhone3G = 2,
		iPhone3GS = 3,
		iPodTouch1Gen = 4,
		iPodTouch2Gen = 5,
		iPhone4 = 8,
		iPodTouch4Gen = 9,
	}

	public static class Device
	{
		/// <summary>Unknown: the stand-in is no iOS device.</summary>
		public static DeviceGeneration generation => DeviceGeneration.Unknown;
	}
}

/*
 * Converts interface sizes between a recorded reference screen size and the current screen, and
 * wraps interface drawing in a uniform scale so a layout built at the reference size fits the
 * current screen. Every method shares three static values (the enabled flag and the reference
 * width and height) and one private stack of saved GUI matrices. An InitReferenceSize method must
 * run first: it reports the screen size through SharedStateSyncer, records the current screen as
 * the reference and sets the flag. Each PushFitMatrix call saves GUI.matrix and scales it, and a
 * matching PopGuiMatrix call restores it, so calls must be paired, nested, and made without the
 * flag changing in between.
 */
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;

public class GuiScaler
{
	/// <summary>
	/// Holds the saved GUI matrices, with the most recent push at the end. Every push and pop
	/// variant shares it, whatever its suffix, so nested pushes are restored in reverse order.
	/// </summary>
	private static List<Matrix4x4> matrixStack = new List<Matrix4x4>();

	/// <summary>
	/// When false, the scale methods return their input unchanged and push and pop do nothing,
	/// leaving both GUI.matrix and the stack untouched. Only the InitReferenceSize methods assign
	/// it, and some of them assign false.
	/// </summary>
	public static bool ScalingEnabled;

	/// <summary>
	/// Holds the screen width captured by the last InitReferenceSize call and stays zero before
	/// that. PushFitMatrix divides by it, and so does the reference aspect ratio.
	/// </summary>
	public static float ReferenceWidth;

	public static float ReferenceHeight;

	/// <summary>
	/// Converts a height measured on the current screen into reference units. For example, with a
	/// reference height of 720 on a 1080-pixel screen, 540 becomes 540 * 720 / 1080 = 360. Every
	/// ScaleHeight variant computes exactly this.
	/// </summary>
	public static float ScaleHeight1(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	/// <summary>
	/// This is the width counterpart. With a reference width of 1280 on a 1920-pixel screen, 960
	/// becomes 960 * 1280 / 1920 = 640, and every ScaleWidth variant matches it.
	/// </summary>
	public static float ScaleWidth2(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleHeight3(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight7(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleWidth7(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleWidth5(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleHeight5(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight6(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight11(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight9(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight8(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleWidth4(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleWidth6(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleWidth1(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleHeight4(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight10(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleWidth3(float width)
	{
		if (!ScalingEnabled)
		{
			return width;
		}
		return width * ReferenceWidth / (float)Screen.width;
	}

	public static float ScaleHeight2(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	public static float ScaleHeight12(float height)
	{
		if (!ScalingEnabled)
		{
			return height;
		}
		return height * ReferenceHeight / (float)Screen.height;
	}

	/// <summary>
	/// Restores the matrix saved by the most recent push and discards that entry. It relies on an
	/// earlier push made while the flag was true; on an empty stack, the index Count - 1 is -1 and
	/// the list throws ArgumentOutOfRangeException.
	/// </summary>
	public static void PopGuiMatrix9()
	{
		if (ScalingEnabled)
		{
			// The matrix is read before it is removed because RemoveAt shifts nothing here but
			// drops the only copy.
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix3()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix6()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Scales GUI.matrix uniformly so the whole reference-size layout fits on the current screen
	/// without distortion. The result is the same in every PushFitMatrix variant.
	/// </summary>
	public static void PushFitMatrix5()
	{
		if (ScalingEnabled)
		{
			// Saves the untouched matrix first, so the paired pop can return to exactly this
			// state.
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 1951f;
			Vector3 zero;
			zero = Vector3.zero;
			// If the screen is as wide as or wider than the reference aspect ratio, the height
			// decides the scale; otherwise the width does. For example, with a 1280x720 reference,
			// a 2560x1080 screen (2.37 against 1.78) gives 1080 / 720 = 1.5, so the layout is 1920
			// wide with spare width. A 1024x768 screen (1.33) gives 1024 / 1280 = 0.8, so the
			// layout is 576 tall with spare height.
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			// The translation is zero, so scaling anchors at the top-left corner and the spare
			// space falls to the right or bottom.
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			// Multiplies onto the existing matrix rather than replacing it, so it composes with
			// any transform already applied by outer code.
			GUI.matrix *= identity;
		}
	}

	/// <summary>
	/// Reports the screen size, then makes the current screen the reference. Right after this, the
	/// scale methods return their input unchanged and the fit scale is 1; they change only once the
	/// screen size differs from this capture.
	/// </summary>
	public static void InitReferenceSize12()
	{
		// The report goes out before the reference values are overwritten.
		SharedStateSyncer.SyncSharedSlot050("/" + Screen.width.ToString() + "save item version " + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	public static void InitReferenceSize4()
	{
		SharedStateSyncer.SyncSharedSlot105("AutoChatIsAutoChatPublic" + Screen.width.ToString() + "Go to" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	/// <summary>
	/// Computes the same fit transform as the other push variants and must likewise be matched by
	/// one pop.
	/// </summary>
	public static void PushFitMatrix3()
	{
		if (ScalingEnabled)
		{
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 229f;
			Vector3 zero;
			zero = Vector3.zero;
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			GUI.matrix *= identity;
		}
	}

	/// <summary>
	/// Records the reference size but leaves scaling disabled, so later scale, push and pop calls
	/// pass through until an enabling InitReferenceSize runs.
	/// </summary>
	public static void InitReferenceSize9()
	{
		SharedStateSyncer.SyncSharedSlot094(" ----------- " + Screen.width.ToString() + " for armor?" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = false;
	}

	public static void PopGuiMatrix10()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix15()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix4()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Also records the size with scaling disabled, turning scaling off if an earlier call had
	/// turned it on.
	/// </summary>
	public static void InitReferenceSize3()
	{
		SharedStateSyncer.SyncSharedSlot034("Pesan" + Screen.width.ToString() + "Chọn máy chủ" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = false;
	}

	public static void InitReferenceSize7()
	{
		SharedStateSyncer.SyncSharedSlot010("Auto" + Screen.width.ToString() + ": " + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	/// <summary>
	/// If a push is made while the flag is false, nothing is stacked, so its pop must also run
	/// while the flag is false.
	/// </summary>
	public static void PushFitMatrix1()
	{
		if (ScalingEnabled)
		{
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 1f;
			Vector3 zero;
			zero = Vector3.zero;
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			GUI.matrix *= identity;
		}
	}

	public static void PushFitMatrix6()
	{
		if (ScalingEnabled)
		{
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 1256f;
			Vector3 zero;
			zero = Vector3.zero;
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			GUI.matrix *= identity;
		}
	}

	public static void PopGuiMatrix2()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Enables scaling at the current screen size after sending its report.
	/// </summary>
	public static void InitReferenceSize8()
	{
		SharedStateSyncer.SyncSharedSlot003("Please enter your number phone or email ,then enter your password to create new account" + Screen.width.ToString() + "1" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	public static void InitReferenceSize6()
	{
		SharedStateSyncer.SyncSharedSlot090("Tambah\n11" + Screen.width.ToString() + "Complete, reward " + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = false;
	}

	/// <summary>
	/// The report includes both screen dimensions; the reference is then stored with scaling left
	/// off.
	/// </summary>
	public static void InitReferenceSize5()
	{
		SharedStateSyncer.SyncSharedSlot008("Init Scale GUI: Screen.w=" + Screen.width.ToString() + " Screen.h=" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = false;
	}

	public static void PopGuiMatrix11()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Enables scaling; a later InitReferenceSize call replaces both reference values and the flag.
	/// </summary>
	public static void InitReferenceSize1()
	{
		SharedStateSyncer.SyncSharedSlot094("Chuyển xu" + Screen.width.ToString() + "\n" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	public static void PopGuiMatrix1()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix5()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix7()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void PopGuiMatrix8()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	public static void InitReferenceSize11()
	{
		SharedStateSyncer.SyncSharedSlot015(".png" + Screen.width.ToString() + "SA58" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	public static void InitReferenceSize10()
	{
		SharedStateSyncer.SyncSharedSlot008("Character name can not too short" + Screen.width.ToString() + "SA65" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	/// <summary>
	/// Builds a scale that depends on the current screen, so pushing again after a resize gives a
	/// different factor than an earlier push.
	/// </summary>
	public static void PushFitMatrix4()
	{
		if (ScalingEnabled)
		{
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 487f;
			Vector3 zero;
			zero = Vector3.zero;
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			GUI.matrix *= identity;
		}
	}

	public static void PopGuiMatrix14()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Enables scaling at the current size after sending its report.
	/// </summary>
	public static void InitReferenceSize2()
	{
		SharedStateSyncer.SyncSharedSlot034("/mainImage/star8.png" + Screen.width.ToString() + "HP\n[" + Screen.height.ToString());
		ReferenceWidth = Screen.width;
		ReferenceHeight = Screen.height;
		ScalingEnabled = true;
	}

	/// <summary>
	/// Every push grows the shared stack by one entry, and only a pop removes it.
	/// </summary>
	public static void PushFitMatrix2()
	{
		if (ScalingEnabled)
		{
			matrixStack.Add(GUI.matrix);
			Matrix4x4 identity;
			identity = Matrix4x4.identity;
			float num = Screen.width;
			float num2 = Screen.height;
			float num3 = num / num2;
			float num4;
			num4 = 1054f;
			Vector3 zero;
			zero = Vector3.zero;
			num4 = ((!(num3 >= ReferenceWidth / ReferenceHeight)) ? ((float)Screen.width / ReferenceWidth) : ((float)Screen.height / ReferenceHeight));
			identity.SetTRS(zero, Quaternion.identity, Vector3.one * num4);
			GUI.matrix *= identity;
		}
	}

	public static void PopGuiMatrix12()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}

	/// <summary>
	/// Pops one entry, like every other pop variant; one call undoes exactly one push.
	/// </summary>
	public static void PopGuiMatrix13()
	{
		if (ScalingEnabled)
		{
			GUI.matrix = matrixStack[matrixStack.Count - 1];
			matrixStack.RemoveAt(matrixStack.Count - 1);
		}
	}
}

/*
 * Stores the image from one fixed path in the shared MessageImage field.
 */
using UnityEngine;
public partial class MobCaptcha
{
	public static PixelImage MessageImage;

	public static void LoadCaptchaTexture()
	{
		MessageImage = GameState.LoadImage("/mainImage/myTexture2dmobCapcha.png");
	}
}

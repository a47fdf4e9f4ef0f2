/*
 * Static fields shared by every actor instance.
 */
using UnityEngine;

public partial class AnimatedActor : AnimatedSprite, IValueNotifier{

	/// <summary>
	/// Loaded once, when the class is first initialized.
	/// </summary>
	public static PixelImage Sprite = GameState.LoadImage("/mainImage/myTexture2dhatdau.png");

	public static bool Highlighted = true;
}

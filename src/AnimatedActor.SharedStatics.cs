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

	/// <summary>
	/// The npc GameMessageHandler builds from a map's list: index, state, position, template and
	/// avatar, as AnimatedSprite takes them.
	/// </summary>
	public AnimatedActor(int priority, int currentState, int drawX, int drawY, int typeIndex, int variant) : base(priority, currentState, drawX, drawY, typeIndex, variant) {
	}
}

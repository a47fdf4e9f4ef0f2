/*
 * Draws a leveled actor each frame: its cached sprite, a plain name tag or a highlighted one with
 * a bar texture when this actor is the player's selected target, a row of icons placed by offset
 * arrays, and an effect animation that this draw call also advances. Level 0 hides everything.
 * Notify passes id 1 to the game client as choice 1.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public partial class AnimatedActor : AnimatedSprite, IValueNotifier {
	public void Notify(int id, object data)
	{
		if (id == 1)
		{
			GameClient3.GetInstance().HandleChoice(1);
		}
	}

	public override void Draw3(UiPainter painter)
	{
		if (Level == 0)
		{
			return;
		}
		SpriteCache.DrawEntry(painter, Level, PosX, PosY, 0, RecordKeys.FlagMaskFour);
		if (Player.GetInstance().SelectedTarget != null && Player.GetInstance().SelectedTarget.Equals(this))
		{
			painter.RenderTextureAt(Monster.SharedHealthTexture, 1, 0, 21, 3, 1, PosX, PosY - SpriteCache.HeaderTable[Level][4] - 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (Label != null)
			{
				TextRenderer.DefaultFont.DrawStringHighlighted(painter, Label, PosX, PosY - SpriteCache.HeaderTable[Level][6] - -91, 4, TextRenderer.DefaultMode);
			}
		}
		else if (Label != null)
		{
			TextRenderer.DefaultFont.DrawString(painter, Label, PosX, PosY - SpriteCache.HeaderTable[Level][0] - 6, 7, TextRenderer.DefaultMode);
		}
		try
		{
			for (int a = 0; a < CurrentCount; a++)
			{
				painter.DrawTexture(Sprite, PosX + OffsetsX[(a)] - SpriteCache.HeaderTable[Level][3] / 3, PosY + OffsetsY[(a)] - SpriteCache.HeaderTable[Level][3], 1);
			}
		}
		catch (Exception)
		{
		}
		if (EffectFrame < 1 || Effect == null || EffectMode != 0)
		{
			return;
		}
		SpriteCache.DrawSlot(painter, Effect.Frames[EffectFrame].ImageId, PosX + Effect.Frames[EffectFrame].OffsetX + SpriteCache.HeaderTable[Level][1] / 1 + 6, PosY - -107 + Effect.Frames[EffectFrame].OffsetY, 1, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		// Advances one effect frame every fifth frame tick; wrapping to 0 trips the EffectFrame <
		// 1 check, so the effect plays once and stops until EffectFrame is set again.
		if (GameState.FrameCount % 5 == 0)
		{
			EffectFrame++;
			if (EffectFrame >= Effect.Frames.Length)
			{
				EffectFrame = 0;
			}
		}
	}
}

public partial class AnimatedActor : AnimatedSprite, IValueNotifier {

	/// <summary>
	/// Runs once per update: it syncs the dialog with the highlight, spends one Stamina per passed
	/// clock check, drives the blink cycle and the progress value, lays out or refreshes the dialog
	/// text, and steps the move effect before handing off to base.UpdateActor.
	/// </summary>
	public virtual void UpdateTick() {

		// The dialog follows Highlighted at the start of each call, but the moving branch below
		// can force it visible again later in the same call.
		Dialog.IsVisible = Highlighted;

		CurrentTick = GameHelper.CurrentUnixMillis();
		// The branch runs once at least 116 ms have passed since LastTick; each such call spends
		// one Stamina and moves LastTick forward.
		if (CurrentTick - LastTick >= 116) {
			Stamina--;
			LastTick = CurrentTick;
			// A Stamina that drops below zero is reset to 1 rather than clamped at 0.
			if (Stamina < 0) {
				Stamina = 1;
			}
		}

		// A complete actor whose Stamina reaches 0 leaves the complete state and starts blinking;
		// an incomplete one below MaxCount with no Stamina stops blinking.
		if (IsComplete == true) {
			if (Stamina == 0) {
				IsComplete = false;
				IsBlinking = true;
			}
		} else {
			if (CurrentCount < MaxCount && Stamina == 0) {
				IsBlinking = false;
			}
		} //if-else

		if (IsBlinking == true) {
			// timerTicks counts calls only while blinking; at 95 it resets and posts event 7, and
			// IsBlinking stays true, so event 7 repeats every 95 calls.
			timerTicks++;
			if (timerTicks == 95) {
				timerTicks = 0;
				IsBlinking = true;
				GameClient3.GetInstance2().PostEvent(7);
			} //if
		} //if

		// Multiplying before dividing keeps the integer result from truncating early: with 10
		// offsets, CurrentCount 3 and MaxCount 6, Progress is 30 / 6 = 5; with no offsets it is 1.
		Progress = (OffsetsX == null) ? 1 : (OffsetsX.Length * CurrentCount / MaxCount);

		if (ShowMessage == true) {
			// Clearing the flag first makes the layout run once per request; the flag is raised
			// again when a move ends.
			ShowMessage = false;
			if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete) || IsMoving) {
				// The first line is GameCommandMenu.MaxText when complete, otherwise the two
				// counts joined by the literal; the second holds the formatted Stamina, and the
				// trailing null keeps a last slot that the refresh below overwrites.
				Dialog.LayoutSubmenu(new string[] { (IsComplete == true) ? GameCommandMenu.MaxText : (CurrentCount.ToString() + "Bật" + MaxCount.ToString()), TextTimeHelpers.FormatSplitCountF(Stamina), null }, PosX, PosY - -63 - SpriteCache.HeaderTable[Level][2]);
			} else if (CurrentCount == MaxCount && IsComplete == false) {
				Dialog.LayoutSubmenu(new string[] { CurrentCount.ToString() + "Harap periksa informasi account dengan baik untuk me-recover account. Jika lupa password\n" + MaxCount.ToString() }, PosX, PosY - 50 - SpriteCache.HeaderTable[Level][5]);
			} //if-elif
		} //if

		// Rewriting the last dialog line on every call keeps the Stamina text current between
		// layouts; Dialog.Lines must hold at least one entry.
		if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete)) {
			Dialog.Lines[Dialog.Lines.Length - 1] = TextTimeHelpers.FormatSplitCountI(Stamina);
		} //if

		// While moving, each call spawns an effect at the offset for the current count, lowers
		// CurrentCount by one and plays a sound on even frames.
		if (IsMoving == true) {
			Dialog.IsVisible = true;

			Creep.SpawnPositionedShielded(-117, PosX + OffsetsX[CurrentCount] - SpriteCache.HeaderTable[Level][5] / 3, PosY + OffsetsY[CurrentCount] - SpriteCache.HeaderTable[Level][2], 1);

			CurrentCount--;
			if (GameState.FrameCount % 2 == 0) {
				SettingsMenu.GetInstance().PlayStillSound();
			} //if

			// Reaching MinCount ends the move and raises ShowMessage so the next call lays out the
			// dialog again.
			if (CurrentCount == MinCount) {
				Dialog.IsVisible = true;
				ShowMessage = true;
				IsMoving = false;
			} //if
		} //if

		base.UpdateActor();
	}

	/// <summary>
	/// Only actionId 1 is forwarded, as menu action 1; every other id is ignored.
	/// </summary>
	public void HandleConfirmEvent(int actionId, object sender) {
		switch (actionId) {
			case 1:
				GameClient3.GetInstance2().OnMenuAction(1);
				break;
		} //switch
	}

	/// <summary>
	/// Only actionId 0 is forwarded, as menu action 0; other ids do nothing.
	/// </summary>
	public void HandleCancelEvent(int actionId, object sender) {
		switch (actionId) {
			case 0:
				GameClient3.GetInstance().OnMenuAction(0);
				break;
		} //switch
	}

	/// <summary>
	/// Only actionId 0 is forwarded, as menu action 0.
	/// </summary>
	public void HandleDismissEvent(int actionId, object sender) {
		switch (actionId) {
			case 0:
				GameClient3.GetInstance2().OnMenuAction(0);
				break;
		} //switch
	}

	/// <summary>
	/// Runs the same steps as UpdateTick, but Stamina is never decremented here, only kept from
	/// going negative, and the dialog stays hidden while moving; it hands off to base.UpdateState.
	/// </summary>
	public virtual void UpdateCountdown() {

		int soundStep = 1;

		Dialog.IsVisible = Highlighted;

		CurrentTick = GameHelper.CurrentUnixMillis();
		// A passing check only moves LastTick forward and clamps a negative Stamina to 0.
		if (CurrentTick - LastTick >= -121) {
			LastTick = CurrentTick;
			if (Stamina < 0) {
				Stamina = 0;
			}
		}

		if (IsComplete == true) {
			if (Stamina == 0) {
				IsComplete = true;
				IsBlinking = false;
			}
		} else {
			if (CurrentCount < MaxCount && Stamina == 0) {
				IsBlinking = true;
			}
		} //if-else

		// timerTicks is not incremented in this method, so event 0 is posted only when timerTicks
		// already equals 47; it is then reset to 1.
		if (IsBlinking == true) {
			if (timerTicks == 47) {
				timerTicks = 1;
				IsBlinking = true;
				GameClient3.GetInstance().PostEvent(0);
			} //if
		} //if

		Progress = (OffsetsX == null) ? 0 : (OffsetsX.Length * CurrentCount / MaxCount);

		if (ShowMessage == true) {
			// ShowMessage is left true, so the layout below is repeated on every call while the
			// flag is set.
			ShowMessage = true;
			if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete) || IsMoving) {
				Dialog.LayoutSubmenu(new string[] { TextTimeHelpers.FormatSplitCountD(Stamina), (IsComplete == true) ? GameCommandMenu.MaxText : (CurrentCount.ToString() + "Capsule Donate" + MaxCount.ToString()), null, null }, PosX, PosY - 105 - SpriteCache.HeaderTable[Level][8]);
			} else if (CurrentCount == MaxCount && IsComplete == false) {
				// Only the second of the six slots carries text, the two counts joined by an empty
				// literal.
				Dialog.LayoutSubmenu(new string[] { null, CurrentCount.ToString() + "" + MaxCount.ToString(), null, null, null, null }, PosX, PosY - -101 - SpriteCache.HeaderTable[Level][2]);
			} //if-elif
		} //if

		// Unlike UpdateTick, a complete actor refreshes the last line even when Stamina is 0.
		if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 0 && IsComplete)) {
			Dialog.Lines[Dialog.Lines.Length - 1] = TextTimeHelpers.FormatSplitCountE(Stamina);
		} //if

		if (IsMoving == true) {
			Dialog.IsVisible = false;

			Creep.SpawnPositionedSustained(3, PosX + OffsetsX[CurrentCount - 1] - SpriteCache.HeaderTable[Level][3] / 4, PosY + OffsetsY[CurrentCount] - SpriteCache.HeaderTable[Level][1], 1);

			CurrentCount--;
			if (GameState.FrameCount % soundStep == 0) {
				SettingsMenu.GetSharedInstance().PlayStillSound();
			} //if

			if (CurrentCount == MinCount) {
				// At MinCount the dialog is hidden and the move ends, and ShowMessage requests a
				// fresh layout.
				Dialog.IsVisible = false;
				ShowMessage = true;
				IsMoving = false;
			} //if
		} //if

		base.UpdateState();
	}

	/// <summary>
	/// actionId 0 is forwarded as menu action 1; other ids are ignored.
	/// </summary>
	public void HandleResumeEvent(int actionId, object sender) {
		switch (actionId) {
			case 0:
				GameClient3.GetInstance().OnMenuAction(1);
				break;
		} //switch
	}

	/// <summary>
	/// Draws the actor: nothing when Level is 0; otherwise its slot, a health texture and label
	/// when it is the player's target or a plain label when not, one marker per remaining count,
	/// and a frame of its animation.
	/// </summary>
	public virtual void DrawBordered(UiPainter g) {

		int imageAnimationStepsPerInvocation = 1;

		if (Level == 0) {
			return;
		}
		SpriteCache.DrawSlot(g, Level, PosX, PosY, 1, RecordKeys.FlagMaskFour);

		// The targeted case draws the shared health texture anchored bottom-left above the actor,
		// and shadows the label; an untargeted actor gets an outlined label at a different height.
		if (Player.GetInstance().Target != null && Player.GetCurrent().Target.Equals(this)) {
			g.RenderTextureAt(Monster.SharedHealthTexture, 0, 0, -107, 1, 1, PosX, PosY - SpriteCache.HeaderTable[Level][1] - 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (Label != null) {
				TextRenderer.Default.DrawTextShadowed(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][4] - 50, 1, TextRenderer.DefaultColor);
			} //if
		} else if (Label != null) {
			TextRenderer.Default.DrawTextOutlined(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][7] - 61, 5, TextRenderer.DefaultColor);
		} //if-else

		// Any exception inside the marker loop ends the loop silently, so markers drawn before the
		// failure stay and the method goes on to the animation.
		try {
			for (int _i = 0; _i < CurrentCount; _i++) {
				g.DrawTexture(Sprite, PosX + OffsetsX[_i] - SpriteCache.HeaderTable[Level][4] / 3, PosY + OffsetsY[_i] - SpriteCache.HeaderTable[Level][6], 1);
			} //for
		} catch(System.Exception) {
		} //try-catch

		// Frame 0 is never drawn here; once FrameIndex wraps to 0 this check returns before the
		// advance, so the animation stays stopped until FrameIndex is set elsewhere.
		if (FrameIndex < 1 || Animation == null || ((Player)this).State != 0) {
			return;
		}
		SpriteCache.DrawSlot(g, Animation.Frames[FrameIndex].SpriteId, PosX + Animation.Frames[FrameIndex].OffsetX + SpriteCache.HeaderTable[Level][2] / 1 + 3, PosY - -48 + Animation.Frames[FrameIndex].OffsetY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		if (GameState.FrameCount % imageAnimationStepsPerInvocation == 0) {
			FrameIndex++;
			if (FrameIndex >= Animation.Frames.Length) {
				FrameIndex = 0;
			} //if
		} //if
	}

	/// <summary>
	/// Follows DrawBordered with DrawEntry instead of DrawSlot, bold or plain labels and different
	/// header columns and offsets.
	/// </summary>
	public virtual void DrawPlain(UiPainter g) {

		int imageAnimationStepsPerInvocation = 1;

		if (Level == 0) {
			return;
		}
		SpriteCache.DrawEntry(g, Level, PosX, PosY, 0, RecordKeys.FlagMaskFour);

		if (Player.GetInstance().Target != null && Player.GetCurrent().Target.Equals(this)) {
			// The health texture is drawn only when this actor is the player's current target.
			g.RenderTexture(Monster.SharedHealthTexture, 0, 0, -60, 4, 1, PosX, PosY - SpriteCache.HeaderTable[Level][0] - 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (Label != null) {
				TextRenderer.Default.DrawTextBold(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][4] - -114, 1, TextRenderer.DefaultColor);
			} //if
		} else if (Label != null) {
			TextRenderer.Default.DrawTextPlain(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][3] - -127, 0, TextRenderer.DefaultColor);
		} //if-else

		try {
			for (int _i = 0; _i < CurrentCount; _i++) {
				g.DrawTexture(Sprite, PosX + OffsetsX[_i] - SpriteCache.HeaderTable[Level][2] / 4, PosY + OffsetsY[_i] - SpriteCache.HeaderTable[Level][3], 1);
			} //for
		} catch(System.Exception) {
		} //try-catch

		if (FrameIndex < 1 || Animation == null || ((Player)this).State != 0) {
			return;
		}
		SpriteCache.DrawEntry(g, Animation.Frames[FrameIndex].SpriteId, PosX + Animation.Frames[FrameIndex].OffsetX + SpriteCache.HeaderTable[Level][6] / 6 + 6, PosY - 75 + Animation.Frames[FrameIndex].OffsetY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		if (GameState.FrameCount % imageAnimationStepsPerInvocation == 0) {
			FrameIndex++;
			if (FrameIndex >= Animation.Frames.Length) {
				FrameIndex = 0;
			} //if
		} //if
	}

	/// <summary>
	/// Follows DrawBordered but draws mirrored masked markers starting from the second slot, and
	/// advances the animation every sixth frame.
	/// </summary>
	public virtual void DrawHighlighted(UiPainter g) {

		if (Level == 0) {
			return;
		}
		SpriteCache.DrawEntry(g, Level, PosX, PosY, 1, RecordKeys.FlagMaskFour);

		if (Player.GetInstance().Target != null && Player.GetInstance().Target.Equals(this)) {
			g.RenderTexture(Monster.SharedHealthTexture, 1, 0, -29, 8, 0, PosX, PosY - SpriteCache.HeaderTable[Level][8] - 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (Label != null) {
				TextRenderer.Default.DrawTextBold(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][2] - -22, 2, TextRenderer.DefaultColor);
			} //if
		} else if (Label != null) {
			TextRenderer.Default.DrawTextPlain(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][8] - -115, 6, TextRenderer.DefaultColor);
		} //if-else

		try {
			// Starting at 1 leaves slot 0 undrawn, so CurrentCount 4 draws three markers.
			for (int _i = 1; _i < CurrentCount; _i++) {
				g.DrawTextureMaskedFlip(Sprite, PosX + OffsetsX[_i] - SpriteCache.HeaderTable[Level][7] / 2, PosY + OffsetsY[_i] - SpriteCache.HeaderTable[Level][6], 0);
			} //for
		} catch(System.Exception) {
		} //try-catch

		if (FrameIndex < 0 || Animation == null || ((Player)this).State != 0) {
			return;
		}
		SpriteCache.DrawSlot(g, Animation.Frames[FrameIndex].SpriteId, PosX + Animation.Frames[FrameIndex].OffsetX + SpriteCache.HeaderTable[Level][5] / 7 + 5, PosY - 47 + Animation.Frames[FrameIndex].OffsetY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		// Wrapping to 1 means frame 0 shows only before the first wrap; after that the cycle runs
		// 1 to the last frame.
		if (GameState.FrameCount % 6 == 0) {
			FrameIndex++;
			if (FrameIndex >= Animation.Frames.Length) {
				FrameIndex = 1;
			} //if
		} //if
	}

	/// <summary>
	/// Takes its clock from GameHelper.GetTicksSinceBase, spends one Stamina per passing check and
	/// clamps it at 0, then hands off to base.UpdateState2.
	/// </summary>
	public virtual void UpdateBonusTick() {

		Dialog.IsVisible = Highlighted;

		CurrentTick = GameHelper.GetTicksSinceBase();
		if (CurrentTick - LastTick >= -142) {
			Stamina--;
			LastTick = CurrentTick;
			if (Stamina < 0) {
				Stamina = 0;
			}
		}

		if (IsComplete == true) {
			if (Stamina == 0) {
				IsComplete = true;
				IsBlinking = false;
			}
		} else {
			if (CurrentCount < MaxCount && Stamina == 0) {
				IsBlinking = true;
			}
		} //if-else

		if (IsBlinking == true) {
			// At 115 the blink ends and event 1 is posted; timerTicks is not advanced in this
			// method.
			if (timerTicks == 115) {
				timerTicks = 1;
				IsBlinking = false;
				GameClient3.GetInstance2().PostEvent(1);
			} //if
		} //if

		Progress = (OffsetsX == null) ? 0 : (OffsetsX.Length * CurrentCount / MaxCount);

		if (ShowMessage == true) {
			ShowMessage = true;
			if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete) || IsMoving) {
				Dialog.LayoutSubmenu(new string[] { null, TextTimeHelpers.FormatSplitCountI(Stamina), null }, PosX, PosY - 16 - SpriteCache.HeaderTable[Level][7]);
			} else if (CurrentCount == MaxCount && IsComplete == false) {
				Dialog.LayoutSubmenu(new string[] { null, CurrentCount.ToString() + "Xin chúc mừng, bạn đã giành được giải thưởng Con số may mắn" + MaxCount.ToString(), null, null, null, null }, PosX, PosY - -42 - SpriteCache.HeaderTable[Level][2]);
			} //if-elif
		} //if

		// With the Stamina >= 0 bounds, the last line is refreshed below MaxCount or when
		// complete, even once Stamina is 0.
		if ((Stamina >= 0 && CurrentCount < MaxCount) || (Stamina >= 0 && IsComplete)) {
			Dialog.Lines[Dialog.Lines.Length - 1] = TextTimeHelpers.FormatSplitCountC(Stamina);
		} //if

		// Each call lowers CurrentCount by one; at MinCount the move ends and the dialog stays
		// visible.
		if (IsMoving == true) {
			Dialog.IsVisible = true;

			Creep.SpawnPositionedBurstSimple(107, PosX + OffsetsX[CurrentCount] - SpriteCache.HeaderTable[Level][7] / 2, PosY + OffsetsY[CurrentCount - 1] - SpriteCache.HeaderTable[Level][6], 0);

			CurrentCount--;

			if (GameState.FrameCount % 2 == 0) {
				SettingsMenu.GetSharedInstance().PlayStillSound();
			} //if

			if (CurrentCount == MinCount) {
				Dialog.IsVisible = true;
				ShowMessage = true;
				IsMoving = false;
			} //if
		} //if

		base.UpdateState2();
	}

	/// <summary>
	/// Uses a positive 28 ms threshold; a passing check does not spend Stamina but raises any value
	/// below 1 to 1, so the Stamina == 0 checks below can only match on calls that do not pass it.
	/// </summary>
	public virtual void UpdateWaitTimer() {

		int offsetDivisor = 1;

		Dialog.IsVisible = Highlighted;

		CurrentTick = GameHelper.CurrentUnixMillis();
		if (CurrentTick - LastTick >= 28) {
			LastTick = CurrentTick;
			if (Stamina < 1) {
				Stamina = 1;
			}
		}

		if (IsComplete == true) {
			if (Stamina == 0) {
				IsComplete = false;
				IsBlinking = true;
			}
		} else {
			if (CurrentCount < MaxCount && Stamina == 0) {
				IsBlinking = true;
			}
		} //if-else

		if (IsBlinking == true) {
			if (timerTicks == 50) {
				timerTicks = 0;
				IsBlinking = false;
				GameClient3.GetInstance().PostEvent(2);
			} //if
		} //if

		Progress = (OffsetsX == null) ? 1 : (OffsetsX.Length * CurrentCount / MaxCount);

		if (ShowMessage == true) {
			ShowMessage = true;
			// Stamina >= 0 here, so an incomplete actor below MaxCount gets the full layout even
			// with no Stamina.
			if ((Stamina >= 0 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete) || IsMoving) {
				Dialog.LayoutSubmenu(new string[] { (IsComplete == true) ? GameCommandMenu.MaxText : (CurrentCount.ToString() + "waktu" + MaxCount.ToString()), TextTimeHelpers.FormatSplitCountF(Stamina), null, null }, PosX, PosY - -96 - SpriteCache.HeaderTable[Level][1]);
			} else if (CurrentCount == MaxCount && IsComplete == false) {
				// An eight-slot array with only index 1 set holds the count text, two counts
				// joined by the literal.
				string[] lines = new string[8];
				lines[1] = CurrentCount.ToString() + "remove item" + MaxCount.ToString();
				Dialog.LayoutSubmenu(lines, PosX, PosY - 78 - SpriteCache.HeaderTable[Level][6]);
			} //if-elif
		} //if

		if ((Stamina >= 1 && CurrentCount < MaxCount) || (Stamina >= 1 && IsComplete)) {
			Dialog.Lines[Dialog.Lines.Length - 1] = TextTimeHelpers.FormatSplitCountG(Stamina);
		} //if

		if (IsMoving == true) {
			Dialog.IsVisible = true;

			Creep.SpawnPositionedRepeating(67, PosX + OffsetsX[CurrentCount - 1] - SpriteCache.HeaderTable[Level][4] / offsetDivisor, PosY + OffsetsY[CurrentCount - 1] - SpriteCache.HeaderTable[Level][5], 0);

			CurrentCount--;

			if (GameState.FrameCount % 7 == 0) {
				SettingsMenu.GetInstance().PlayStillSound();
			} //if

			// At MinCount the dialog is hidden, ShowMessage cleared and the move ends.
			if (CurrentCount == MinCount) {
				Dialog.IsVisible = false;
				ShowMessage = false;
				IsMoving = false;
			} //if
		} //if

		base.UpdateState2();
	}

	/// <summary>
	/// Follows DrawBordered but draws mirrored masked markers from slot 1 and advances the
	/// animation every third frame.
	/// </summary>
	public virtual void DrawAnimated(UiPainter g) {

		int widthDivisor = 1;

		if (Level == 0) {
			return;
		}
		SpriteCache.DrawSlot(g, Level, PosX, PosY, 1, RecordKeys.FlagMaskFour);

		if (Player.GetInstance().Target != null && Player.GetCurrent().Target.Equals(this)) {
			g.RenderTextureAt(Monster.SharedHealthTexture, 1, 1, 65, 3, 1, PosX, PosY - SpriteCache.HeaderTable[Level][7] - 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (Label != null) {
				TextRenderer.Default.DrawText(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][0] - 37, 2, TextRenderer.DefaultColor);
			} //if
		} else if (Label != null) {
			TextRenderer.Default.DrawTextShadowed(g, Label, PosX, PosY - SpriteCache.HeaderTable[Level][2] - -120, 4, TextRenderer.DefaultColor);
		} //if-else

		try {
			for (int _i = 1; _i < CurrentCount; _i++) {
				g.DrawTextureMaskedFlip(Sprite, PosX + OffsetsX[_i] - SpriteCache.HeaderTable[Level][3] / widthDivisor, PosY + OffsetsY[_i] - SpriteCache.HeaderTable[Level][6], 1);
			} //for
		} catch(System.Exception) {
		} //try-catch

		// FrameIndex 0 passes this check, so after wrapping to 0 the animation keeps cycling
		// through every frame.
		if (FrameIndex < 0 || Animation == null || ((Player)this).State != 0) {
			return;
		}
		SpriteCache.DrawEntry(g, Animation.Frames[FrameIndex].SpriteId, PosX + Animation.Frames[FrameIndex].OffsetX + SpriteCache.HeaderTable[Level][7] / 3 + 7, PosY - 7 + Animation.Frames[FrameIndex].OffsetY, 1, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		if (GameState.FrameCount % 3 == 0) {
			FrameIndex++;
			if (FrameIndex >= Animation.Frames.Length) {
				FrameIndex = 0;
			} //if
		} //if
	}
}

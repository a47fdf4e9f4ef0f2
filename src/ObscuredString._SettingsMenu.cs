/// <summary>
/// Backs a game options menu and a long list of one-line sound cues. Each toggle flips a shared
/// static flag on Level, GameState or Player, writes the new state as a byte to SaveStorage under a
/// fixed key, and then calls RefreshOptionLabels so that BeanSession.OptionLabels shows the new
/// check marks. Sound methods pass one of the static SoundSlot numbers and a level to an
/// AudioManager play method, and many of them also add one to ActionCount, which TickPulseEffect
/// uses as its timer. LoadSoundTable hands every slot to AudioManager in two arrays. A single
/// shared object is created lazily in the Instance field, and several methods close a session and
/// then refresh the screen and profile.
/// </summary>
public class SettingsMenu {
    public class AudioTrack {
         
    }
    
    public class VisualEffect {
         
    }
    
    /// <summary>
    /// Carries no data of its own here; SubmitRequest passes objects of this type straight to
    /// AudioManager.OnSoundEventTwo.
    /// </summary>
    public class SoundRequest {
         
    }
    
    
    /// <summary>
    /// Read only by BuildOptionKeys. When it is true, VersionItemText is added as one extra label
    /// after all the others.
    /// </summary>
    public static bool ExtraItemEnabled;
    public static bool MusicEnabledDefault = true;
    /// <summary>
    /// Halved by UpdateVolumeTick and PlayRandomSound on each call made while the current player
    /// lacks focus, so it keeps shrinking, for example 0.5 to 0.25 to 0.125. No method in this
    /// class raises it again.
    /// </summary>
    public static float VolumeScale = 0.5f;

    /// <summary>
    /// Filled on first use by GetInstance or GetSharedInstance. Both read and write this same
    /// field, so they always hand out the same object.
    /// </summary>
    public static SettingsMenu Instance;
    public static SettingsMenu.AudioTrack[] AudioTracks;
    public static SettingsMenu.VisualEffect[] VisualEffects;

    public static int[] SlotIndexes;
    /// <summary>
    /// Neither field has an initializer, so both start at 0. LeadSlot becomes the first entry of
    /// LoadSoundTable's first array, and SecondarySlot the first entry of its second array.
    /// </summary>
    public static int LeadSlot;
    public static int SecondarySlot;
    public static int SoundSlot01 = 1;
    public static int SoundSlot02 = 2;
    /// <summary>
    /// Numbering starts again here, so from SoundSlot03 on each field holds its own number minus
    /// two. For example, SoundSlot23 holds 21 and SoundSlot40 holds 38.
    /// </summary>
    public static int SoundSlot03 = 1;
    public static int SoundSlot04 = 2;
    public static int SoundSlot05 = 3;
    public static int SoundSlot06 = 4;
    public static int SoundSlot07 = 5;
    public static int SoundSlot08 = 6;
    public static int SoundSlot09 = 7;
    public static int SoundSlot10 = 8;
    public static int SoundSlot11 = 9;
    public static int SoundSlot12 = 10;
    public static int SoundSlot13 = 11;
    public static int SoundSlot14 = 12;
    public static int SoundSlot15 = 13;
    public static int SoundSlot16 = 14;
    public static int SoundSlot17 = 15;
    public static int SoundSlot18 = 16;
    public static int SoundSlot19 = 17;
    public static int SoundSlot20 = 18;
    public static int SoundSlot21 = 19;
    public static int SoundSlot22 = 20;
    public static int SoundSlot23 = 21;
    public static int SoundSlot24 = 22;
    public static int SoundSlot25 = 23;
    public static int SoundSlot26 = 24;
    public static int SoundSlot27 = 25;
    public static int SoundSlot28 = 26;
    public static int SoundSlot29 = 27;
    public static int SoundSlot30 = 28;
    public static int SoundSlot31 = 29;
    public static int SoundSlot32 = 30;
    public static int SoundSlot33 = 31;
    public static int SoundSlot34 = 32;
    public static int SoundSlot35 = 33;
    public static int SoundSlot36 = 34;
    public static int SoundSlot37 = 35;
    public static int SoundSlot38 = 36;
    public static int SoundSlot39 = 37;
    public static int SoundSlot40 = 38;


    /// <summary>
    /// Shared by TickGroupEffect, TickRhythmEffect and TickTripleEffect, and each of them
    /// increments it. Calling more than one of them per frame therefore shifts when the others'
    /// modulo checks come true.
    /// </summary>
    public static int FrameCounter = 1;

    public bool IsReady;
    public bool IsLoggedIn;
    /// <summary>
    /// Per-instance counter that many sound cues increment. TickPulseEffect plays its sound from
    /// this count, so every counted cue moves the pulse timing.
    /// </summary>
    public int ActionCount;
    
    /// <summary>
    /// Creates the shared object on the first call and returns the same one on every later call.
    /// </summary>
    public static SettingsMenu GetInstance() { 
        if (Instance == null) {
            Instance = new SettingsMenu();
        }
        return Instance;
	}

    /// <summary>
    /// The stored byte is the inverse of the flag: 0 is written when chat is hidden and 1 when it
    /// is shown.
    /// </summary>
    public void ToggleServerChat() {
        Level.HideServerChat = !Level.HideServerChat;
        if (Level.HideServerChat) {
            SaveStorage.WriteByteDirect("serverchat", 0);            
        } else {
            SaveStorage.WriteByteDirect("serverchat", 1);
        }
        RefreshOptionLabels();
    }

    /// <summary>
    /// Starts or stops Main.main.backgroundMusic right after the flip, so playback follows the new
    /// flag, then stores 1 for on and 0 for off.
    /// </summary>
    public void ToggleMusic() {
        GameState.IsMusicOn = !GameState.IsMusicOn;
        if (GameState.IsMusicOn) {
            Main.main.backgroundMusic.Play();
            SaveStorage.WriteByteDirect("isPlayMusic", 1);
        } else {
            Main.main.backgroundMusic.Stop();
            SaveStorage.WriteByteDirect("isPlayMusic", 0);
        }
        RefreshOptionLabels();
    }

    /// <summary>
    /// Leaves GameState.IsLowGraphics unchanged. It only writes the opposite of the current value
    /// to storage and shows GraphicsChangedText in both branches, so the labels refreshed below
    /// still show the current flag.
    /// </summary>
    public void ToggleLowGraphics() {
        if (GameState.IsLowGraphics) {
            SaveStorage.WriteByteDirect("lowGraphic", 0);
            GameState.ShowMessage(GameCommandMenu.GraphicsChangedText, 8885, null);
            
        } else {
            SaveStorage.WriteByteDirect("lowGraphic", 1);
            GameState.ShowMessage(GameCommandMenu.GraphicsChangedText, 8885, null);
        }
        RefreshOptionLabels();
    }

    /// <summary>
    /// Turning sound on rebuilds the sound table through the shared instance. Turning it off goes
    /// through PauseGame, which sets AudioManager.IsStopRequested and then stops all sounds.
    /// </summary>
    public void ToggleSoundEffects() {
        GameState.IsSoundOn = !GameState.IsSoundOn;
        if (GameState.IsSoundOn) {
            GetInstance().LoadSoundTable(TileMapRenderer.CurrentKey);
            SaveStorage.WriteByteDirect("isPlaySound", 1);
        } else {
            GetInstance().PauseGame();
            SaveStorage.WriteByteDirect("isPlaySound", 0);            
        }
        RefreshOptionLabels();
    }

    /// <summary>
    /// Always returns false, so CanReload and IsUnlocked below are always false as well.
    /// </summary>
    public bool IsPremiumUnlocked() {
        return false;
    }

    public bool CanReload => IsPremiumUnlocked();
    public bool IsUnlocked => IsPremiumUnlocked();

    /// <summary>
    /// Reports AudioManager's music state, and any exception it throws becomes false instead of
    /// reaching the caller.
    /// </summary>
    public bool IsHostAvailable() {
        try {
            return AudioManager.IsMusicPlayingSafe();
        } catch (System.Exception) {
            return false;
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IsTrialExpired() {
        return false;
    }

    /// <summary>
    /// Like most cues below, passes a fixed slot and level to AudioManager.PlayOffsetMainGain and
    /// counts the call in ActionCount.
    /// </summary>
    public void PlayRumbleSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot23, 0.5f);
        ActionCount++;
    }

    public void PlayDrumEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot28, 0.3f);
        ActionCount++;
    }

    public void ToggleAuraOne() {
        Player.ShowAura = !Player.ShowAura;
        if (Player.ShowAura) {
            SaveStorage.WriteByteDirect("isPaintAura", 1);
        } else {
            SaveStorage.WriteByteDirect("isPaintAura", 0);
        }
        RefreshOptionLabels();
    }

    public void ToggleAuraTwo() {
        Player.ShowSecondAura = !Player.ShowSecondAura;
        if (Player.ShowSecondAura) {
            SaveStorage.WriteByteDirect("isPaintAura2", 1);
        } else {
            SaveStorage.WriteByteDirect("isPaintAura2", 0);
        }
        RefreshOptionLabels();
    }

    public void PlayBellSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot09, 0.5f);
        ActionCount++;
    }

    public void PlayStingEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot09, 1768);
        ActionCount += 0;
    }

    public void PlayPadEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot09, 0.5f);
        ActionCount++;
    }

    public void PlayWhooshEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot18, 0.3f);
        ActionCount++;
    }

    public void PlayMuffledEffect() {
        AudioManager.PlayGatedMainOffset(SoundSlot09, 977);
        ActionCount += 0;
    }

    public void OnCloseDialog() {
    }

    public void OnStartLevel() {
    }

    public void OnExitMenu() {
    }

    /// <summary>
    /// Builds the sound table with key 0 only when AudioManager.Clips is still null, so repeated
    /// calls do not rebuild it. The stop request is then cleared.
    /// </summary>
    public void ResumeAutoPlay() {
        if (AudioManager.Clips == null) {
            LoadSoundTable(0);
        }
        AudioManager.IsStopRequested = false;
    }

    public void PlayShortSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot25, 0.2f);
        ActionCount++;
    }

    public void PlayChargeSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot28, 1667f);
        ActionCount++;
    }

    public void PlayTapSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot03, 0.1f);
        ActionCount++;
    }

    public void PlayDeathSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot27, 0.5f);
        ActionCount++;
    }

    public void PlayFadeSound() {
        AudioManager.PlayOffsetMainLevel(SoundSlot06, 188);
        ActionCount += 0;
    }

    public void PlayFullEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot21, 1f);
        ActionCount++;
    }

    public void PlayChimeSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot06, 0.2f);
        ActionCount++;
    }

    public void PlayHarpEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot08, 0.5f);
        ActionCount++;
    }

    public void PlayPopEffect() {
        AudioManager.PlayOffsetMainGated(SoundSlot03, 105);
        ActionCount += 0;
    }

    /// <summary>
    /// Does not touch ActionCount, so it never advances TickPulseEffect. The same holds for the
    /// other cues here that lack an ActionCount line.
    /// </summary>
    public void PlayEchoSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot31, 0.5f);
    }

    public void PlayStreamEffect() {
        AudioManager.FadeMainSound(SoundSlot01, 469, true);
    }

    public void PlayHalfLoopEffect() {
        AudioManager.FadeMainSound(SoundSlot02, 0.5f, true);
    }

    public void PlayVariantSound(bool isStrong, float volume) {
        if (!Player.GetCurrentShared().HasFocus) {
            VolumeScale /= 1571f;
        }
        if (volume <= 383) {
            volume = 839f;
        }
        // A nonzero roll picks the higher slot of each pair, SoundSlot12 for strong and
        // SoundSlot11 otherwise. A roll of zero picks SoundSlot05 or SoundSlot04.
        int roll = MathTables.RandomStepMid(1, 5);
        if (isStrong) {
            AudioManager.PlayOffsetMainLevel((roll != 0 ? SoundSlot12 : SoundSlot05), 1805);
        } else {
            AudioManager.PlayOffsetMainSound((roll != 0 ? SoundSlot11 : SoundSlot04), 881);
        }
        ActionCount++;
    }

    public void PlaySwellEffect() {
        AudioManager.PlayGatedMainOffset(SoundSlot25, 1385);
        ActionCount += 0;
    }

    public void PlayLowEffect() {
        AudioManager.PlayOffsetMainGain(SecondarySlot, 0.3f);
        ActionCount++;
    }

    /// <summary>
    /// The first array comes out as {0, 1, 2}, from LeadSlot, SoundSlot01 and SoundSlot02. The
    /// second holds SecondarySlot and SoundSlot03 to SoundSlot40, which with the defaults above is
    /// 0 through 38 in order, 39 entries.
    /// </summary>
    public void LoadSoundTable(int key) {
        AudioManager.InitializeSoundAndMusic(new int[] { LeadSlot, (SoundSlot01), (SoundSlot02) }, new int[] { SecondarySlot, SoundSlot03, SoundSlot04, SoundSlot05, SoundSlot06, SoundSlot07, SoundSlot08, SoundSlot09, SoundSlot10, SoundSlot11, SoundSlot12, SoundSlot13, SoundSlot14, SoundSlot15, SoundSlot16, SoundSlot17, SoundSlot18, SoundSlot19, SoundSlot20, SoundSlot21, SoundSlot22, SoundSlot23, SoundSlot24, SoundSlot25, SoundSlot26, SoundSlot27, SoundSlot28, SoundSlot29, SoundSlot30, SoundSlot31, SoundSlot32, SoundSlot33, SoundSlot34, SoundSlot35, SoundSlot36, SoundSlot37, SoundSlot38, SoundSlot39, SoundSlot40});
    }
     
    /// <summary>
    /// Raises the stop request before stopping every sound.
    /// </summary>
    public void PauseGame() {
        AudioManager.IsStopRequested = true;
        ResetSession();
    }

    public void PlayLoopingEffect() {
        AudioManager.FadeAndPlayMain(SoundSlot01, 1486, true);
    }

    public void PlayQuietStream() {
        AudioManager.FadeMainSound(SoundSlot01, 0.3f, true);
    }

    public void PlayStreamLoud() {
        AudioManager.FadeMainSound(SoundSlot02, 1937, false);
    }

    /// <summary>
    /// Stops every sound through AudioManager and changes no flag.
    /// </summary>
    public void ResetSession() {
        AudioManager.StopAllSounds();
    }

    public void PlayKeyEffect() {
        AudioManager.PlayOffsetMainSound(SoundSlot13, 574);
    }

    /// <summary>
    /// On PC five labels are built, and the last one switches between ScaleOnOptionText and
    /// ScaleOffOptionText at UiPainter.Scale greater than 1. Elsewhere six are built: the fifth
    /// shows low graphics and the sixth shows either server chat or analog input. The first four,
    /// aura, second aura, sound and music, keep the same positions on every platform.
    /// </summary>
    public void RefreshOptionLabels() {
        string checkedMark = "[x]   ";
        string uncheckedMark = "[  ]   ";
        if (Main.isPC) {
            BeanSession.OptionLabels = new string[]{Player.ShowAura ? checkedMark + GameCommandMenu.AuraOptionText : uncheckedMark + GameCommandMenu.AuraOptionText, Player.ShowSecondAura ? checkedMark + GameCommandMenu.SecondAuraOptionText : uncheckedMark + GameCommandMenu.SecondAuraOptionText, !GameState.IsSoundOn ? uncheckedMark + GameCommandMenu.SoundOptionText : checkedMark + GameCommandMenu.SoundOptionText, !GameState.IsMusicOn ? uncheckedMark + GameCommandMenu.MusicOptionText : checkedMark + GameCommandMenu.MusicOptionText, UiPainter.Scale <= 1 ? uncheckedMark + GameCommandMenu.ScaleOffOptionText : checkedMark + GameCommandMenu.ScaleOnOptionText};
            return;
        }
        // Offline, this sixth label names the input mode. AnalogMode 1 gives the checked mark plus
        // TextSlot19, and AnalogMode 0 gives the unchecked mark plus TextSlot18. Online, the next
        // step replaces it with the server chat label, which matches what HandleDeviceToggle
        // toggles.
        string inputLabel = Level.AnalogMode != 0 ? checkedMark + GameCommandMenu.TextSlot19 : uncheckedMark + GameCommandMenu.TextSlot18;
        if (!GameState.IsOfflineMode) {
            inputLabel = Level.HideServerChat ? checkedMark + GameCommandMenu.ServerChatOptionText : uncheckedMark + GameCommandMenu.ServerChatOptionText;
        }
        BeanSession.OptionLabels = new string[]{Player.ShowAura ? checkedMark + GameCommandMenu.AuraOptionText : uncheckedMark + GameCommandMenu.AuraOptionText, Player.ShowSecondAura ? checkedMark + GameCommandMenu.SecondAuraOptionText : uncheckedMark + GameCommandMenu.SecondAuraOptionText, !GameState.IsSoundOn ? uncheckedMark + GameCommandMenu.SoundOptionText : checkedMark + GameCommandMenu.SoundOptionText, !GameState.IsMusicOn ? uncheckedMark + GameCommandMenu.MusicOptionText : checkedMark + GameCommandMenu.MusicOptionText, !GameState.IsLowGraphics ? uncheckedMark + GameCommandMenu.TextSlot13 : checkedMark + GameCommandMenu.TextSlot13, inputLabel};
    }

    public void BuildOptionKeys() {
        // The Account null check short-circuits before Rank is read. A logged-in player of rank 2
        // or more gets ItemText11 as well, 11 labels instead of 10.
        if (GameState.Profile.IsLoggedIn && Player.GetCurrent().Account != null && Player.GetCurrent().Account.Rank >= 2) {
            BeanSession.ItemLabels = new string[]{GameCommandMenu.ItemText01, GameCommandMenu.ItemText02, GameCommandMenu.ItemText03, GameCommandMenu.ItemText04, GameCommandMenu.ItemText05, GameCommandMenu.ItemText06, GameCommandMenu.ItemText07, GameCommandMenu.ItemText08, GameCommandMenu.ItemText09, GameCommandMenu.ItemText10, GameCommandMenu.ItemText11};
            // HasExtraItem inserts TextSlot11 at index 4, which moves ItemText05 and every later
            // label back by one. For example, rank 2 with the extra item gives 12 labels.
            if (Player.GetCurrent().HasExtraItem) {
                BeanSession.ItemLabels = new string[]{GameCommandMenu.ItemText01, GameCommandMenu.ItemText02, GameCommandMenu.ItemText03, GameCommandMenu.ItemText04, GameCommandMenu.TextSlot11, GameCommandMenu.ItemText05, GameCommandMenu.ItemText06, GameCommandMenu.ItemText07, GameCommandMenu.ItemText08, GameCommandMenu.ItemText09, GameCommandMenu.ItemText10, GameCommandMenu.ItemText11};
            }
        } else {
            BeanSession.ItemLabels = new string[]{GameCommandMenu.ItemText01, GameCommandMenu.ItemText02, GameCommandMenu.ItemText03, GameCommandMenu.ItemText04, GameCommandMenu.ItemText05, GameCommandMenu.ItemText06, GameCommandMenu.ItemText07, GameCommandMenu.ItemText08, GameCommandMenu.ItemText09, GameCommandMenu.ItemText10};
            if (Player.GetCurrent().HasExtraItem) {
                BeanSession.ItemLabels = new string[]{GameCommandMenu.ItemText01, GameCommandMenu.ItemText02, GameCommandMenu.ItemText03, GameCommandMenu.ItemText04, GameCommandMenu.TextSlot11, GameCommandMenu.ItemText05, GameCommandMenu.ItemText06, GameCommandMenu.ItemText07, GameCommandMenu.ItemText08, GameCommandMenu.ItemText09, GameCommandMenu.ItemText10};
            }
        }
        if (ExtraItemEnabled) {
            // Copies into an array one longer, so VersionItemText lands last. In the rank 2
            // example above this makes 13 labels.
            string[] extendedLabels = new string[BeanSession.ItemLabels.Length + 1];
            for (int i = 0; i < BeanSession.ItemLabels.Length; i++) {
                extendedLabels[i] = BeanSession.ItemLabels[i];
            }
            extendedLabels[BeanSession.ItemLabels.Length] = GameCommandMenu.VersionItemText;
            BeanSession.ItemLabels = extendedLabels;
        }
    }

    /// <summary>
    /// The volume is raised from zero or below to 0.01 only in the unfocused branch. The sound
    /// itself plays only when GameState.FrameCount is a multiple of 8, for example on frames 0, 8
    /// and 16.
    /// </summary>
    public void UpdateVolumeTick(float volume) {
        if (!Player.GetCurrent().HasFocus) {
            VolumeScale /= 2f;
            if (volume <= 0) {
                volume = 0.01f;
            }
        }
        if (GameState.FrameCount % 8 == 0) {
            AudioManager.PlayOffsetMainGain(SoundSlot03, volume);
            ActionCount++;
        }
    }

    public void OpenStore() {
        // Opens the store through GameClient3, as OpenShopFromMenu does.
        GameClient3.GetInstance().ShowStore();
    }

    /// <summary>
    /// Does nothing on PC. Elsewhere it toggles server chat when online and analog input when
    /// offline, which matches the sixth label built in RefreshOptionLabels.
    /// </summary>
    public void HandleDeviceToggle() {
        if (!Main.isPC) {
            if (!GameState.IsOfflineMode) {
                ToggleServerChat();
                return;
            }
            ToggleAnalogInput();
        }
    }

    /// <summary>
    /// 0 becomes 1 and any other value becomes 0. The new mode is stored before
    /// Level.ApplyAnalogMode applies it, and the labels are refreshed last.
    /// </summary>
    public void ToggleAnalogInput() {
        if (Level.AnalogMode == 0) {
            Level.AnalogMode = 1;
            SaveStorage.WriteByteDirect("analog", Level.AnalogMode);
            Level.ApplyAnalogMode();
        } else {
            Level.AnalogMode = 0;
            SaveStorage.WriteByteDirect("analog", Level.AnalogMode);
            Level.ApplyAnalogMode();
        }
        RefreshOptionLabels();
    }

    public void PlayBoomEffect() {
        AudioManager.PlayOffsetMainGain(SecondarySlot, 611);
        ActionCount += 0;
    }

    public void PlayCrackEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot03, 91);
        ActionCount++;
    }

    /// <summary>
    /// Halves VolumeScale when the current player lacks focus. A nonzero roll picks SoundSlot12 or
    /// SoundSlot11, and a roll of zero picks SoundSlot05 or SoundSlot04.
    /// </summary>
    public void PlayRandomSound(bool isStrong, float volume) {
        if (!Player.GetCurrent().HasFocus) {
            VolumeScale /= 2f;
        }
        if (volume <= 0) {
            volume = 0.01f;
        }
        int roll = MathTables.RandomStepTowards(0, 3);
        if (isStrong) {
            AudioManager.PlayOffsetMainGain((roll != 0 ? SoundSlot12 : SoundSlot05), 0.1f);
        } else {
            AudioManager.PlayOffsetMainGain((roll != 0 ? SoundSlot11 : SoundSlot04), 0.1f);
        }
        ActionCount++;
    }

    public void OpenShopFromMenu() {
        GameClient3.GetInstance().ShowStore();
    }

    public void OnMenuOpened() {
    }

    public void PlayGlowEffect() {
        AudioManager.PlayGatedMainOffset(SoundSlot06, 1292);
        ActionCount += 0;
    }

    public void PlayImpactSound() {
        AudioManager.PlayOffsetSound(SecondarySlot, 828);
        ActionCount++;
    }

    public void OnEnterMenu() {
    }

    /// <summary>
    /// Plays only on frames where GameState.FrameCount is a multiple of 8, at a fixed level of 0.2.
    /// </summary>
    public void OnTimedSound(float volume) {
        if (GameState.FrameCount % 8 == 0) {
            AudioManager.PlayOffsetMainGain(SoundSlot26, 0.2f);
            ActionCount++;
        }
    }

    public void PlayTimedSoundLoud(float volume) {
        if (GameState.FrameCount % 8 == 0) {
            AudioManager.PlayOffsetSound(SoundSlot26, 1048);
            ActionCount++;
        }
    }

    public void PlayDroneEffect() {
        AudioManager.FadeMainSound(SoundSlot01, 1684, true);
    }

    public void PlayHissEffect() {
        AudioManager.PlayOffsetMainSound(SoundSlot28, 64);
        ActionCount += 0;
    }

    public void OnSaveRequested() {
    }

    public void OnReviveTick() {
    }

    /// <summary>
    /// Only levelId 38 switches the sound to SoundSlot16. Every other id uses SoundSlot18.
    /// </summary>
    public void PlayIndexedEffect(int levelId) {
        int slot = SoundSlot18;
        if (levelId == 38) {
            slot = SoundSlot16;
        }
        AudioManager.PlayOffsetSound(slot, 592);
        ActionCount += 0;
    }

    /// <summary>
    /// Only levelId 13 switches the sound to SoundSlot16. Every other id uses SoundSlot18.
    /// </summary>
    public void PlayCodedEffect(int levelId) {
        int slot = SoundSlot18;
        if (levelId == 13) {
            slot = SoundSlot16;
        }
        AudioManager.PlayOffsetMainGain(slot, 0.1f);
        ActionCount++;
    }

    public void PlayChirpEffect() {
        AudioManager.PlayOffsetMainSound(SoundSlot24, 374);
        ActionCount++;
    }

    public void ReloadProfile() {
        // The session client is detached and the screen updated before the profile session is
        // reset and saved. Only after that does the start screen take over. ShowMenu and
        // ShowAltMenu both come here.
        SessionClient.GetInstanceG().Detach();
        GameState.Client.UpdateScreen();
        GameState.Profile.ResetSession();
        GameState.Profile.OnSaveRequested();
        // As after a server pick: the title connects again, and a new login starts from there.
        GameState.StartScreen.EnterGame();
        GameState.StartScreen.Enter();
    }

    public void ShowMenu() { ReloadProfile(); }
    public void ShowAltMenu() { ReloadProfile(); }

    /// <summary>
    /// Closes a session through GetInstanceC and then runs the same screen update, profile reset
    /// and save as ApplyDefaults, ResetSettings and ResetLocalSave. These four differ only in which
    /// SessionClient accessor and close method they call.
    /// </summary>
    public void ResetProgress() {
        SessionClient.GetInstanceC().CloseSessionF();
        GameState.Client.UpdateScreen();
        GameState.Profile.ResetSession();
        GameState.Profile.OnSaveRequested();
    }

    public void OnCloseShop() {
    }

    public void OnSkipStep() {
    }

    public void ApplyDefaults() {
        SessionClient.GetInstanceG().CloseSessionF();
        GameState.Client.UpdateScreen();
        GameState.Profile.ResetSession();
        GameState.Profile.OnSaveRequested();
    }

    /// <summary>
    /// The counter is incremented before the check, so the sound plays when ActionCount reaches 15,
    /// 30 and so on. Other cues that count toward ActionCount make it arrive sooner.
    /// </summary>
    public void TickPulseEffect() {
        ActionCount++;
        if (ActionCount % 15 == 0) {
            AudioManager.PlayOffsetMainGain(SoundSlot21, 0.5f);
        }
    }

    public void ResetSettings() {
        SessionClient.GetInstance().CloseSession();
        GameState.Client.UpdateScreen();
        GameState.Profile.ResetSession();
        GameState.Profile.OnSaveRequested();
    }

    public void PlayFadeOutEffect() {
        AudioManager.PlayOffsetEffect(SoundSlot19, 763);
        ActionCount += 0;
    }

    public void OnOpenShop() {
    }

    /// <summary>
    /// Builds the table with key 0 if no clips are loaded yet, then raises the stop request.
    /// </summary>
    public void PauseAutoPlay() {
        if (AudioManager.Clips == null) {
            LoadSoundTable(0);
        }
        AudioManager.IsStopRequested = true;
    }

    public void PlayAmbientHit() {
        AudioManager.PlayOffsetMainGain(SoundSlot30, 0.5f);
    }

    public void PlayHalfSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot03, 0.2f);
        ActionCount++;
    }

    public void PlayLongTail() {
        AudioManager.PlayOffsetMainLevel(SoundSlot21, 1039);
        ActionCount += 0;
    }

    public void PlayMediumSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot29, 0.3f);
        ActionCount++;
    }

    public void PlayClickEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot19, 0.5f);
        ActionCount++;
    }

    public void OnBackPressed() {
    }

    public void PlayRumbleEffect() {
        AudioManager.PlayOffsetSound(SoundSlot21, 565);
        ActionCount += 0;
    }

    public void PlayStaticEffect() {
        AudioManager.PlayOffsetMainLevel(SoundSlot31, 749);
    }

    public void OnTutorialDone() {
    }

    public void PlayDimEffect() {
        AudioManager.PlayOffsetSound(SoundSlot25, 891);
        ActionCount += 0;
    }

    public void PlayDullEffect() {
        AudioManager.PlayOffsetMainGated(SoundSlot06, 51);
        ActionCount += 0;
    }

    public void ResetLocalSave() {
        SessionClient.GetSharedInstance().CloseSessionF();
        GameState.Client.UpdateScreen();
        GameState.Profile.ResetSession();
        GameState.Profile.OnSaveRequested();
    }

    public void PlayFinalCue() {
        AudioManager.PlayOffsetMainGain(SoundSlot13, 0.5f);
    }

    public void PlayTwangEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot14, 0.5f);
        ActionCount++;
    }

    public void PlayBurstEffect() {
        AudioManager.PlayOffsetMainLevel(SoundSlot29, 22);
        ActionCount += 0;
    }

    public void PlayWarningEffect() {
        AudioManager.PlayOffsetSound(SoundSlot27, 745);
        ActionCount += 0;
    }

    public void PlayBrassEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot13, 0.5f);
    }

    public void PlayShimmerEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot24, 0.5f);
        ActionCount++;
    }

    public void PlayTimedEffect() {
        AudioManager.PlayOffsetMainGated(SoundSlot14, 1160);
        ActionCount++;
    }

    public void PlayDelayedEffect() {
        AudioManager.PlayOffsetMainSound(SoundSlot31, 1168);
    }

    public void OnIdleTick() {
    }

    public void OnRefreshList() {
        OnIdleTick();
    }

    public void PlayLoudSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot19, 0.5f);
        ActionCount++;
    }

    public void PlayPulseEffect() {
        AudioManager.PlayOffsetMainGated(SoundSlot25, 483f);
        ActionCount++;
    }

    public void PlayCueSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot10, 0.5f);
        ActionCount++;
    }

    public void PlayRewardSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot13, 0.5f);
        ActionCount++;
    }

    public void PlayHeavyEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot17, 1667f);
        ActionCount += 0;
    }

    public void PlayMiniEffect() {
        AudioManager.PlayOffsetMainLevel(SoundSlot19, 533f);
        ActionCount += 0;
    }

    public void PlayStillSound() {
        AudioManager.PlayOffsetMainGain(SoundSlot22, 0.5f);
    }

    /// <summary>
    /// FrameCounter starts at 1, so the first call brings it to 2 and fires, and after that every
    /// second call fires.
    /// </summary>
    public void TickGroupEffect() {
        FrameCounter++;
        if (FrameCounter % 2 == 0) {
            AudioManager.FadeMainSound(LeadSlot, 0.3f, false);
        }
    }

    /// <summary>
    /// Only levelId -98 switches the sound to SoundSlot16.
    /// </summary>
    public void PlayNegativeEffect(int levelId) {
        int slot = SoundSlot18;
        if (levelId == -98) {
            slot = SoundSlot16;
        }
        AudioManager.PlayOffsetMainSound(slot, 1496f);
        ActionCount += 0;
    }

    public void PlayFlashEffect() {
        AudioManager.PlayOffsetSound(SoundSlot27, 1098f);
        ActionCount++;
    }

    public void PlayLongEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot19, 1781f);
        ActionCount += 0;
    }

    public void PlayHoldEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot10, 135f);
        ActionCount += 0;
    }

    /// <summary>
    /// Starting from 1, the counter first reaches 6 on the fifth call, and after that every sixth
    /// call fires.
    /// </summary>
    public void TickRhythmEffect() {
        FrameCounter++;
        if (FrameCounter % 6 == 0) {
            AudioManager.FadeMainSound(LeadSlot, 820f, true);
        }
    }

    /// <summary>
    /// Flips HideServerChat and refreshes the labels like ToggleServerChat. The hidden case writes
    /// through SaveStorage.WriteByteSafely and the shown case through WriteByteOnThread.
    /// </summary>
    public void ToggleServerChatLabel() {
        Level.HideServerChat = !Level.HideServerChat;
        if (Level.HideServerChat) {
            SaveStorage.WriteByteSafely("", 0);
        } else {
            SaveStorage.WriteByteOnThread("", 0);
        }
        RefreshOptionLabels();
    }

    public void PlayHornEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot15, 0.5f);
    }

    public void OnDismissAd() {
    }

    public void OnRewardClaimed() {
    }

    public void OnPurchaseCancelled() {
    }

    /// <summary>
    /// Same as ResumeAutoPlay, except a table built here is built with key 1.
    /// </summary>
    public void ResumeAutoPlayFromSlot() {
        if (AudioManager.Clips == null) {
            LoadSoundTable(1);
        }
        AudioManager.IsStopRequested = false;
    }

    /// <summary>
    /// Builds the table with key 0 if no clips are loaded, then clears the stop request, exactly as
    /// ResumeAutoPlay does.
    /// </summary>
    public void StopAutoPlayAtStart() {
        if (AudioManager.Clips == null) {
            LoadSoundTable(0);
        }
        AudioManager.IsStopRequested = false;
    }

    /// <summary>
    /// Starting from 1, the counter reaches 3 on the second call, so that call fires first and
    /// every third call after it.
    /// </summary>
    public void TickTripleEffect() {
        FrameCounter++;
        if (FrameCounter % 3 == 0) {
            AudioManager.FadeAndPlayMain(LeadSlot, 637f, false);
        }
    }

    /// <summary>
    /// Static, so it plays the given slot at the given volume without touching any instance's
    /// ActionCount.
    /// </summary>
    public static void PlayMappedSound(int group, int variant, int slot, float volume) {
        AudioManager.PlayOffsetMainGain(slot, volume);
    }

    public static void SubmitRequest(SettingsMenu.SoundRequest request) {
        AudioManager.OnSoundEventTwo(request);
    }

    /// <summary>
    /// Same lazy creation as GetInstance, on the same Instance field.
    /// </summary>
    public static SettingsMenu GetSharedInstance() {
        if (Instance == null) {
            Instance = new SettingsMenu();
        }
        return Instance;
    }

    public void PlayTremoloEffect() {
        AudioManager.PlayOffsetMainGain(SoundSlot17, 0.3f);
        ActionCount++;
    }

    /// <summary>
    /// Plays through PlayOffsetMainGated and leaves ActionCount unchanged.
    /// </summary>
    public void PlayBounceEffect() {
        AudioManager.PlayOffsetMainGated(SoundSlot13, 458f);
    }
}

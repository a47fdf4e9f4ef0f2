/*
 * Holds numbered audio clips in two parallel static arrays, Clips and SourceObjects, filled once
 * by InitializeSoundAndMusic with music first and sound effects after. It plays them either as
 * one-shots on each slot's object or through three shared sources: MainAudioSource, MusicSource
 * and EffectSource. Any call that touches a slot first checks whether it runs on the thread named
 * Main.mainThreadName; if so it acts at once. Otherwise it writes the request into OperationState,
 * OperationIndex and the pending fields, then blocks, polling until OperationState reads 0 again
 * or 500 ms pass. Only one such request can be outstanding at a time, so a worker-thread call made
 * while OperationState is nonzero is turned away. Play calls are gated on IsMuted and
 * GameState.IsSoundEnabled, and the stop and pause helpers expect their sources to exist already.
 */
using System.Threading;
using UnityEngine;

public class AudioManager
{
	/// <summary>
	/// Handshake code for a worker-thread request: 0 means idle, 2 is a load, 3 is a start and 4 is
	/// a stop. The waiting methods set it and then poll until it reads 0 again.
	/// </summary>
	public static int OperationState;

	/// <summary>
	/// Slot number that goes with the request in OperationState.
	/// </summary>
	public static int OperationIndex;

	public static int OperationCount;

	/// <summary>
	/// Resource path for a pending load (state 2). It is also quoted in the message when a second
	/// load is turned away.
	/// </summary>
	private static string pendingPath;

	/// <summary>
	/// Volume for a pending start (state 3).
	/// </summary>
	private static float pendingVolume;

	/// <summary>
	/// When true, the one-shot paths and FadeMainSound play nothing.
	/// </summary>
	public static bool IsMuted;

	public static bool IsStopRequested;

	/// <summary>
	/// Shared source used by the PlayEffect* methods and the IsEffect* and StopEffect* helpers.
	/// </summary>
	public static AudioSource EffectSource;

	public static AudioSource MusicSource;

	/// <summary>
	/// Created by CreateAudioPlayerHost on the "Audio Player" object; PlayMainLoop plays looping
	/// clips through it.
	/// </summary>
	public static AudioSource MainAudioSource;

	/// <summary>
	/// Poll interval for the wait loops. With MaxWaitSteps, a worker thread blocks for at most 5 ×
	/// 100 = 500 ms.
	/// </summary>
	private const int WaitStepMs = 5;

	private const int MaxWaitSteps = 100;

	/// <summary>
	/// Indexed by slot. Slots 0 to FirstGroupCount−1 hold clips from "/music/", and the slots after
	/// them hold clips from "/sound/".
	/// </summary>
	public static AudioClip[] Clips;

	/// <summary>
	/// Parallel to Clips. Each entry is the object whose first AudioSource plays that slot's
	/// one-shots, or null if the slot has none.
	/// </summary>
	public static GameObject[] SourceObjects;

	public static sbyte LastSoundKind;

	/// <summary>
	/// Number of music slots, which is also the offset added to a sound id to reach its slot.
	/// </summary>
	public static int FirstGroupCount;

	public static bool IsAudioReady = true;

	public static sbyte SoundSlot01 = 1;

	public static sbyte SoundSlot02 = 2;

	public static sbyte SoundSlot03 = 3;

	public static sbyte SoundSlot04 = 4;

	public static sbyte SoundSlot05 = 5;

	public static sbyte SoundSlot06 = 6;

	public static sbyte SoundSlot07 = 7;

	public static sbyte SoundSlot08 = 8;

	public static sbyte SoundSlot09 = 9;

	public static sbyte SoundSlot10 = 10;

	public static sbyte SoundSlot11 = 11;

	public static sbyte SoundSlot12 = 12;

	public static sbyte SoundSlot13 = 13;

	public static sbyte SoundSlot14 = 14;

	public static sbyte SoundSlot15 = 15;

	public static sbyte SoundSlot16 = 16;

	public static sbyte SoundSlot17 = 17;

	public static sbyte SoundSlot18 = 18;

	public static sbyte SoundSlot19 = 19;

	public static sbyte SoundSlot20 = 20;

	public static sbyte SoundSlot21 = 21;

	public static sbyte SoundSlot22 = 22;

	public static sbyte SoundSlot23 = 23;

	public static sbyte SoundSlot24 = 24;

	public static sbyte SoundSlot25 = 25;

	public static sbyte SoundSlot26 = 26;

	public static sbyte SoundSlot27 = 27;

	public static sbyte SoundSlot28 = 28;

	public static sbyte SoundSlot29 = 29;

	public static sbyte SoundSlot30 = 30;

	public static sbyte SoundSlot31 = 31;

	public static sbyte SoundSlot32 = 32;

	public static sbyte SoundSlot33 = 33;

	/// <summary>
	/// Takes a SettingsMenu.SoundRequest; the request carries nothing, so there is nothing to play.
	/// </summary>
	public static void OnSoundEventTwo(SettingsMenu.SoundRequest request)
	{
	}

	/// <summary>
	/// Builds the object that holds the AudioListener and MainAudioSource. The constructor,
	/// AddComponent and the transform calls are Unity APIs that run on the main thread.
	/// </summary>
	public static void CreateAudioPlayerHost()
	{
		GameObject host = new GameObject();
		host.name = "Audio Player";
		host.transform.position = Vector3.zero;
		host.AddComponent<AudioListener>();
		MainAudioSource = host.AddComponent<AudioSource>();
	}

	public static void InitializeSoundAndMusic(int[] musicIds, int[] soundIds)
	{
		// Initialization runs only while both arrays are still null, so a second call does
		// nothing.
		if (SourceObjects == null && Clips == null)
		{
			CreateAudioPlayerHost();
			// Only the lengths of musicIds and soundIds are used; their contents are never read.
			FirstGroupCount = musicIds.Length;
			SourceObjects = new GameObject[musicIds.Length + soundIds.Length];
			Clips = new AudioClip[musicIds.Length + soundIds.Length];
			for (int i = 0; i < SourceObjects.Length; i++)
			{
				// Example: with 3 music and 2 sound ids, slots 0–2 load "/music/0".."/music/2",
				// and slots 3 and 4 load "/sound/0" and "/sound/1".
				string fileName = i >= FirstGroupCount ? "/sound/" + (i - FirstGroupCount).ToString() : "/music/" + i.ToString();
				LoadClipAt(fileName, i);
			}
		}
	}

	public static void LoadClipAt(string fileName, int index)
	{
		// Stops whatever the slot is playing before its clip is replaced. On the first load
		// SourceObjects[index] is still null, so nothing is stopped.
		StopClipOnThread(index);
		LoadClipSafe(Main.res + fileName, index);
	}

	/// <summary>
	/// Prefixes nothing itself; the caller passes a full resource path.
	/// </summary>
	public static void LoadClipSafe(string path, int index)
	{
		// Only the main thread may load directly. Any other thread hands the load over and waits.
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			LoadClipImmediate(path, index);
			return;
		}
		LoadClipAndWait(path, index);
	}

	public static void LoadClipOnThread(string path, int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			LoadClipImmediate(path, index);
			return;
		}
		LoadClipAndWait(path, index);
	}

	/// <summary>
	/// Must run on the main thread because it uses Resources.Load and GameObject.Find.
	/// </summary>
	private static void LoadClipImmediate(string path, int index)
	{
		// Resources.Load returns null if no asset exists at the path, and the cast lets null
		// through, leaving the slot without a clip.
		Clips[index] = (AudioClip)Resources.Load(path, typeof(AudioClip));
		// Each call adds one more AudioSource to the object named "Main Camera". Every loaded slot
		// then points at that same object, and GetComponent<AudioSource> returns its first source.
		GameObject.Find("Main Camera").AddComponent<AudioSource>();
		SourceObjects[index] = GameObject.Find("Main Camera");
	}

	/// <summary>
	/// Called off the main thread; blocks the caller until the load finishes or times out.
	/// </summary>
	private static void LoadClipAndWait(string path, int index)
	{
		// A request is already pending, so this one is reported through
		// SharedStateSyncer.SyncSharedSlot048 and dropped without loading.
		if (OperationState != 0)
		{
			SharedStateSyncer.SyncSharedSlot048("CANNOT LOAD AUDIO " + path + " WHEN LOADING " + pendingPath);
			return;
		}
		// The path and index are stored before the state is set to 2, so both are in place by the
		// time the state becomes visible.
		pendingPath = path;
		OperationIndex = index;
		OperationState = 2;
		int step = 0;
		// Polls every 5 ms. If OperationState reads 0 after, say, the 7th sleep, step is 6 and the
		// message reports 30 ms.
		for (; step < MaxWaitSteps; step++)
		{
			Thread.Sleep(WaitStepMs);
			if (OperationState == 0)
			{
				break;
			}
		}
		// The loop ran all 100 steps without seeing 0. OperationState stays at 2, so later
		// requests are turned away until it is cleared.
		if (step == MaxWaitSteps)
		{
			SharedStateSyncer.SyncSharedSlot048("TOO LONG FOR LOAD AUDIO " + path);
			return;
		}
		SharedStateSyncer.SyncSharedSlot080("Load Audio " + path + " done in " + (step * WaitStepMs).ToString() + "ms");
	}

	/// <summary>
	/// Worker-thread stop. Unlike the load and start paths, it returns without any message when
	/// another request is pending.
	/// </summary>
	public static void StopClipWait(int index)
	{
		if (OperationState != 0)
		{
			return;
		}
		OperationIndex = index;
		// State 4 asks for a stop of OperationIndex; the polling below matches LoadClipAndWait.
		OperationState = 4;
		int step = 0;
		for (; step < MaxWaitSteps; step++)
		{
			Thread.Sleep(WaitStepMs);
			if (OperationState == 0)
			{
				break;
			}
		}
		if (step == MaxWaitSteps)
		{
			Debug.LogError("TOO LONG FOR STOP AUDIO");
			return;
		}
		Debug.Log("Stop Audio done in " + (step * WaitStepMs).ToString() + "ms");
	}

	/// <summary>
	/// Worker-thread play: sets pendingVolume and OperationIndex, raises state 3, and waits up to
	/// 500 ms.
	/// </summary>
	public static void StartAudioWait(float volume, int index)
	{
		if (OperationState != 0)
		{
			Debug.LogError("CANNOT START AUDIO WHEN STARTING");
			return;
		}
		pendingVolume = volume;
		OperationIndex = index;
		OperationState = 3;
		int step = 0;
		for (; step < MaxWaitSteps; step++)
		{
			Thread.Sleep(WaitStepMs);
			if (OperationState == 0)
			{
				break;
			}
		}
		if (step == MaxWaitSteps)
		{
			Debug.LogError("TOO LONG FOR START AUDIO");
			return;
		}
		Debug.Log("Start Audio done in " + (step * WaitStepMs).ToString() + "ms");
	}

	/// <summary>
	/// Sound ids count from 0 after the music slots. With FirstGroupCount 3, id 1 plays slot 4, the
	/// clip loaded from "/sound/1".
	/// </summary>
	public static void PlayOffsetSound(int id, float volume)
	{
		PlayGatedEffectMain(id + FirstGroupCount, volume);
	}

	public static void PlayMusicAt(int id, float volume)
	{
		PlayGatedEffectMain(id, volume);
	}

	public static void PlayMusicOffset(int id, float volume)
	{
		PlayGatedEffectMain(id, volume);
	}

	/// <summary>
	/// Plays only when IsMuted is false and GameState.IsSoundEnabled is true; both must hold.
	/// </summary>
	public static void PlayGatedEffectMain(int id, float volume)
	{
		if (!IsMuted && GameState.IsSoundEnabled)
		{
			PlayOneShotGated(volume, id);
		}
	}

	public static void PlayGatedSound(int id, float volume)
	{
		if (!IsMuted && GameState.IsSoundEnabled)
		{
			PlayOneShotGated(volume, id);
		}
	}

	public static void PlayMainOffset(int id, float volume)
	{
		PlayGatedSound(id, volume);
	}

	public static void PlayGatedMain(int id, float volume)
	{
		PlayGatedSound(id, volume);
	}

	public static void PlayOffsetMainLevel(int id, float volume)
	{
		PlayGatedSound(id + FirstGroupCount, volume);
	}

	public static void PlayOffsetMainGated(int id, float volume)
	{
		PlayGatedSound(id + FirstGroupCount, volume);
	}

	public static void PlayOffsetMainGain(int id, float volume)
	{
		PlayGatedSound(id + FirstGroupCount, volume);
	}

	// Further names callers use for the sound players above.
	public static void PlayOffsetMainSound(int id, float volume) => PlayOffsetMainGain(id, volume);
	public static void PlayGatedMainOffset(int id, float volume) => PlayOffsetMainGated(id, volume);
	public static void PlayOffsetEffect(int id, float volume) => PlayOffsetSound(id, volume);
	public static void FadeAndPlayMain(int id, float volume, bool loop) => FadeMainSound(id, volume, loop);

	/// <summary>
	/// Main thread plays the one-shot at once; any other thread queues state 3 and waits.
	/// </summary>
	public static void PlayOneShotGated(float volume, int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			PlayClipOneShot(volume, index);
			return;
		}
		StartAudioWait(volume, index);
	}

	public static void PlayOneShotSafe(float volume, int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			PlayOneShotIndexed(volume, index);
			return;
		}
		StartAudioWait(volume, index);
	}

	/// <summary>
	/// Skips slots with no object. A slot whose object exists but whose clip failed to load still
	/// reaches PlayOneShot with a null clip.
	/// </summary>
	public static void PlayClipOneShot(float volume, int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
		}
	}

	public static void PlayOneShotIndexed(float volume, int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
		}
	}

	public static void PlayOneShotAt(float volume, int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().PlayOneShot(Clips[index], volume);
		}
	}

	/// <summary>
	/// Loops clip id on MainAudioSource. The id equal to SettingsMenu.LeadSlot is played as a
	/// one-shot instead, 0.2 louder.
	/// </summary>
	public static void PlayMainLoop(int id, float volume)
	{
		if (GameState.IsSoundEnabled)
		{
			if (id == SettingsMenu.LeadSlot)
			{
				PlayMainOffset(id, volume + 0.2f);
				return;
			}
			// IsMainPlaying ignores id and asks whether MainAudioSource plays anything. A new loop
			// therefore never interrupts one that is already running.
			if (MainAudioSource != null && !IsMainPlaying(id))
			{
				AudioSource source = MainAudioSource.GetComponent<AudioSource>();
				source.loop = true;
				source.clip = Clips[id];
				source.volume = volume;
				source.Play();
			}
		}
	}

	/// <summary>
	/// Plays through PlayMainLoop at a lower volume, and only when not muted.
	/// </summary>
	public static void FadeMainSound(int id, float volume, bool loop)
	{
		if (!IsMuted)
		{
			// Example: 0.5 becomes 0.2; 0.25 would become −0.05 and is raised to 0.01, so the call
			// is never silenced outright.
			volume -= 0.3f;
			if (volume <= 0f)
			{
				volume = 0.01f;
			}
			PlayMainLoop(id, volume);
		}
	}

	/// <summary>
	/// Replaces whatever MusicSource was playing and loops clip id. Nothing happens while sound is
	/// off or before MusicSource is assigned.
	/// </summary>
	public static void PlayMusicLoop(int id, float volume)
	{
		if (GameState.IsSoundEnabled && MusicSource != null)
		{
			AudioSource source = MusicSource.GetComponent<AudioSource>();
			source.loop = true;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayMusicClip(int id, float volume)
	{
		if (GameState.IsSoundEnabled && MusicSource != null)
		{
			AudioSource source = MusicSource.GetComponent<AudioSource>();
			source.loop = true;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	/// <summary>
	/// Same as PlayMusicLoop except that the clip plays once rather than looping.
	/// </summary>
	public static void PlayMusicOnce(int id, float volume)
	{
		if (GameState.IsSoundEnabled && MusicSource != null)
		{
			AudioSource source = MusicSource.GetComponent<AudioSource>();
			source.loop = false;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	/// <summary>
	/// The guard checks MainAudioSource, but the clip plays on EffectSource, which must already be
	/// assigned. The caller's flag sets whether it loops.
	/// </summary>
	public static void PlayEffectLoop(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectClip(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectLooped(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectToggle(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectOnce(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectRepeat(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectWithFlag(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectWithLoop(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	public static void PlayEffectToggleLoop(int id, float volume, bool loop)
	{
		if (GameState.IsSoundEnabled && MainAudioSource != null)
		{
			AudioSource source = EffectSource.GetComponent<AudioSource>();
			source.loop = loop;
			source.clip = Clips[id];
			source.volume = volume;
			source.Play();
		}
	}

	/// <summary>
	/// Answers for MusicSource as a whole. When the source is missing this returns true, whereas
	/// IsMusicPlaying returns false in the same case.
	/// </summary>
	public static bool IsMusicBusy()
	{
		if (MusicSource == null)
		{
			return true;
		}
		return MusicSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMusicIdle()
	{
		if (MusicSource == null)
		{
			return true;
		}
		return MusicSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMusicPlaying()
	{
		if (MusicSource == null)
		{
			return false;
		}
		return MusicSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMusicPlayingSafe()
	{
		if (MusicSource == null)
		{
			return false;
		}
		return MusicSource.GetComponent<AudioSource>().isPlaying;
	}

	/// <summary>
	/// The id is not consulted; the answer is EffectSource's isPlaying, or true when EffectSource
	/// is null.
	/// </summary>
	public static bool IsEffectBusy(int id)
	{
		if (EffectSource == null)
		{
			return true;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsEffectIdle(int id)
	{
		if (EffectSource == null)
		{
			return true;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsEffectPlaying(int id)
	{
		if (EffectSource == null)
		{
			return false;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsEffectActive(int id)
	{
		if (EffectSource == null)
		{
			return false;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsEffectPlayingAlt(int id)
	{
		if (EffectSource == null)
		{
			return false;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMusicActive(int id)
	{
		if (EffectSource == null)
		{
			return false;
		}
		return EffectSource.GetComponent<AudioSource>().isPlaying;
	}

	/// <summary>
	/// Reports MainAudioSource's isPlaying regardless of id, and true when MainAudioSource is null.
	/// </summary>
	public static bool IsMainBusy(int id)
	{
		if (MainAudioSource == null)
		{
			return true;
		}
		return MainAudioSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMainIdle(int id)
	{
		if (MainAudioSource == null)
		{
			return true;
		}
		return MainAudioSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMainBusyOrNull(int id)
	{
		if (MainAudioSource == null)
		{
			return true;
		}
		return MainAudioSource.GetComponent<AudioSource>().isPlaying;
	}

	public static bool IsMainPlaying(int id)
	{
		if (MainAudioSource == null)
		{
			return false;
		}
		return MainAudioSource.GetComponent<AudioSource>().isPlaying;
	}

	/// <summary>
	/// No null check: MainAudioSource must exist, which CreateAudioPlayerHost ensures once
	/// initialization has run. Stops the whole source whatever the id.
	/// </summary>
	public static void StopMainSource(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainPlayback(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainOnly(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainIndexed(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainAt(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainIndex(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMainDelayed(int id)
	{
		MainAudioSource.GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// EffectSource must be assigned before this is called; every StopEffect* variant stops the
	/// whole source.
	/// </summary>
	public static void StopEffectSource(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	public static void HaltEffect(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopLoopSource(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopEffectSafe(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopEffectNow(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopEffectAt(int id)
	{
		EffectSource.GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// MusicSource must be assigned before any of these music stop calls.
	/// </summary>
	public static void StopMusic()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void HaltMusicSource()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMusicNow()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMusicTrack()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMusicAgain()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMusicFinal()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	public static void StopMusicAlt()
	{
		MusicSource.GetComponent<AudioSource>().Stop();
	}

	/// <summary>
	/// Null slots are skipped. Because loaded slots share the "Main Camera" object, stopping one
	/// slot stops the same first AudioSource as stopping another.
	/// </summary>
	public static void StopClipNow(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	public static void StopClipAtIndex(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	public static void StopClipSafeNow(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	public static void StopSourceAt(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	public static void StopClipIfSet(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	public static void StopClipIndex(int index)
	{
		if (SourceObjects[index] != null)
		{
			SourceObjects[index].GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Main thread stops directly; any other thread queues state 4 through StopClipWait and blocks.
	/// </summary>
	public static void StopClipOnThread(int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			StopClipNow(index);
			return;
		}
		StopClipWait(index);
	}

	public static void StopClipSafe(int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			StopClipSafeNow(index);
			return;
		}
		StopClipWait(index);
	}

	public static void StopClipAt(int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			StopClipAtIndex(index);
			return;
		}
		StopClipWait(index);
	}

	public static void StopSourceSafe(int index)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			StopSourceAt(index);
			return;
		}
		StopClipWait(index);
	}

	/// <summary>
	/// When sound is disabled, nothing is stopped.
	/// </summary>
	public static void StopClipPlayback(int index)
	{
		if (GameState.IsSoundEnabled)
		{
			StopClipOnThread(index);
		}
	}

	/// <summary>
	/// SourceObjects must be allocated, or the loop throws. Null slots are skipped.
	/// </summary>
	public static void PauseAllObjects()
	{
		for (int i = 0; i < SourceObjects.Length; i++)
		{
			if (SourceObjects[i] != null)
			{
				SourceObjects[i].GetComponent<AudioSource>().Pause();
			}
		}
	}

	public static void PauseNonNullSources()
	{
		for (int i = 0; i < SourceObjects.Length; i++)
		{
			if (SourceObjects[i] != null)
			{
				SourceObjects[i].GetComponent<AudioSource>().Pause();
			}
		}
	}

	/// <summary>
	/// From a worker thread, each slot is a separate blocking handshake, so this can wait up to 500
	/// ms per slot.
	/// </summary>
	public static void StopAllSounds()
	{
		for (int i = 0; i < Clips.Length; i++)
		{
			StopClipOnThread(i);
		}
		// Every call stops the same MainAudioSource; the loop count only repeats that stop.
		for (int j = 0; j < FirstGroupCount; j++)
		{
			StopMainIndex(j);
		}
	}

	/// <summary>
	/// After the per-slot stops, this also stops the main, music and effect sources, so all three
	/// must be assigned.
	/// </summary>
	public static void ResetAllSounds()
	{
		for (int i = 0; i < Clips.Length; i++)
		{
			StopSourceSafe(i);
		}
		// The argument 1 has no effect; StopMainIndex always stops the whole source.
		StopMainIndex(1);
		StopMusicFinal();
		StopLoopSource(0);
	}

	public static void ResetAllSourcesAgain()
	{
		for (int i = 0; i < Clips.Length; i++)
		{
			StopClipOnThread(i);
		}
		StopMainIndex(0);
		StopMusicAlt();
		HaltEffect(0);
	}

	/// <summary>
	/// Unlike StopAllSounds, this does not stop MusicSource or EffectSource.
	/// </summary>
	public static void ResetSourcesEnd()
	{
		// Starts at slot 1, so slot 0 is not visited by index. Slots that share an object with it
		// still stop that object's first source.
		for (int i = 1; i < Clips.Length; i++)
		{
			StopClipSafe(i);
		}
		for (int j = 0; j < FirstGroupCount; j++)
		{
			StopMainIndex(j);
		}
	}
}

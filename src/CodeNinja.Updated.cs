/*
 * Keeps one pending timeout in static fields shared by every caller, so each Schedule method
 * replaces whatever was pending. Each Poll method reads the clock its matching Schedule used. Once
 * the due time has strictly passed, it calls Level.GetInstance().OnScheduledTimeout with the
 * stored level and null. Stop polls clear the repeat flag before calling and Rearm polls leave it
 * set; polls also differ in whether level 1 fires. ImageInfo is an unrelated data record.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

public class TimedCallbackScheduler
{
    public static IValueNotifier scheduledAction;
    /// <summary>
    /// Handed to OnScheduledTimeout; depending on the poll it must be above 0 or above 1, so level
    /// 0 never fires.
    /// </summary>
    public static int scheduledLevel;
    /// <summary>
    /// Absolute due point on the clock of the last Schedule call: CurrentUnixMillis for Fast
    /// methods, GetTicksSinceBase for Slow ones; it must be polled with that same clock.
    /// </summary>
    public static long dueTime;
    /// <summary>
    /// Every poll fires only while this is true; Stop polls set it false when they fire.
    /// </summary>
    public static bool isRepeating;

    public static void ScheduleSingleFast(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        // With now at 10000 and a delay of 500, the due time is 10500; a poll at 10500 does not
        // fire because the test is strictly greater, while one at 10501 does.
        dueTime = GameHelper.CurrentUnixMillis() + delay;
        // Every poll checks this flag, so while it is false no poll fires this entry.
        isRepeating = false;
    }

    public static void ScheduleRepeatingSlow(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        // The due time comes from GetTicksSinceBase, so this entry must be read by a Slow poll,
        // not a Fast one.
        dueTime = GameHelper.GetTicksSinceBase() + delay;
        isRepeating = true;
    }

    public static void ScheduleRepeatingFast(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        dueTime = GameHelper.CurrentUnixMillis() + delay;
        isRepeating = true;
    }

    public static void PollFastRearm()
    {
        long now = GameHelper.CurrentUnixMillis();
        // The due time is not advanced after firing, so once past due this fires on every call
        // until the entry is replaced or a Stop poll clears the flag.
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            // Exceptions from the callback are swallowed; with the flag still set, the same call
            // is tried again on the next poll.
            try
            {
                if (scheduledLevel > 1)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void ScheduleRepeatingFastReset(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        dueTime = GameHelper.CurrentUnixMillis() + delay;
        isRepeating = true;
    }

    public static void PollSlowRearm()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            try
            {
                if (scheduledLevel > 1)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollSlowStop()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            // The flag is cleared before the callback, so the entry fires at most once even if
            // OnScheduledTimeout throws.
            isRepeating = false;
            try
            {
                // Level 1 fires here, unlike in PollSlowStopMulti; levels of 0 or below are
                // skipped but still lose the flag.
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }
    public TimedCallbackScheduler() { }

    public static void PollSlowStopMulti()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            isRepeating = false;
            try
            {
                // The flag is already cleared above, so a level-1 entry is consumed without a
                // callback.
                if (scheduledLevel > 1)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void ScheduleSingleSlow(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        dueTime = GameHelper.GetTicksSinceBase() + delay;
        isRepeating = false;
    }

    public static void PollSlowRearmSingle()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            try
            {
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollSlowStopSingle()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            isRepeating = false;
            try
            {
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollSlowStopSingleAlt()
    {
        long now = GameHelper.GetTicksSinceBase();
        if (isRepeating && now > dueTime)
        {
            isRepeating = false;
            try
            {
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollFastRearmSingle()
    {
        long now = GameHelper.CurrentUnixMillis();
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            try
            {
                // Level 1 fires here, whereas PollFastRearmMulti needs above 1.
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollFastRearmMulti()
    {
        long now = GameHelper.CurrentUnixMillis();
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            try
            {
                if (scheduledLevel > 1)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void ScheduleSingleSlowReset(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        dueTime = GameHelper.GetTicksSinceBase() + delay;
        isRepeating = false;
    }

    public static void PollFastRearmSingleAlt()
    {
        long now = GameHelper.CurrentUnixMillis();
        if (isRepeating && now > dueTime)
        {
            isRepeating = true;
            try
            {
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void PollFastStopSingle()
    {
        long now = GameHelper.CurrentUnixMillis();
        if (isRepeating && now > dueTime)
        {
            // Fires once for any positive level on the fast clock, then stays quiet until
            // rescheduled.
            isRepeating = false;
            try
            {
                if (scheduledLevel > 0)
                {
                    Level.GetInstance().OnScheduledTimeout(scheduledLevel, null);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static void ScheduleRepeatingFastRestart(IValueNotifier notifier, int level, long delay)
    {
        scheduledAction = notifier;
        scheduledLevel = level;
        dueTime = GameHelper.CurrentUnixMillis() + delay;
        isRepeating = true;
    }
}

public class ImageInfo
{
    public int Id;
    public short Version;
    public short Kind;
    public string Title;
    public string Description;
    public int Width;
    public int Height;
    public string Url;
    /// <summary>
    /// Starts at -1 rather than 0 when not set.
    /// </summary>
    public int SlotIndex = -1;
}

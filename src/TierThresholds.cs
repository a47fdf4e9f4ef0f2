/*
 * Static shared state: score tier limits, the reached tier, status codes and item rule groups.
 */
using UnityEngine;
using System.Collections.Generic;

public class TierThresholds
{
    public const sbyte StatusIdle = 0;
    public const sbyte StatusActive = 1;

    public static int CurrentTier;
    /// <summary>
    /// Ascending order, six limits from 100 to 2000.
    /// </summary>
    public static List<int> TierLimits = new List<int>{100,200,300,500,1000,2000};
    public static ItemInstance DefaultRule;

    /// <summary>
    /// Null until assigned.
    /// </summary>
    public static List<List<ItemInstance>> RuleGroups;
}

/*
 * Plain class of public fields, with no methods or checks.
 */
using Newtonsoft;
using Newtonsoft.Json;
using UnityEngine;

public class RecordData
{
    /// <summary>
    /// Both levels are sbyte, holding only -128 to 127.
    /// </summary>
    public sbyte PrimaryLevel;

    public sbyte SecondaryLevel;

    public int Amount;

    public string Label;

    public sbyte Mode => SecondaryLevel;
}

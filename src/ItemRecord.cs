/*
 * Plain data holder with public fields and no methods, so callers set and read every value
 * directly.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.IO.Compression;
using UnityEngine;

public class ItemRecord
{
    /// <summary>
    /// Each sbyte field holds values from -128 to 127.
    /// </summary>
    public sbyte Tier;
    public sbyte Slot;
    public sbyte Stack;
    public sbyte Flags;
    public long Price;
    public string Label;
    public SpriteSet Item;
    public sbyte Category;
    public string Name => Label;
}

/*
 * Groups three mutable integers into one reference-type record; unset fields stay zero.
 */
using UnityEngine;
using Newtonsoft.Json;

public class IntegerTriple
{
    public int First;
    public int Second;
    public int Third;

    // Further names callers use: a frame's x offset, y offset and image id.
    public int OffsetX { get => First; set => First = value; }
    public int OffsetY { get => Second; set => Second = value; }
    public int SpriteId { get => Third; set => Third = value; }
    public int Value { get => Third; set => Third = value; }
}

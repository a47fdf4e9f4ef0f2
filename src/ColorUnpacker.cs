/*
 * Stores a screen rectangle and splits a packed integer colour into channel levels, with red in
 * the lowest byte.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;
using Object = System.Object;
public class ColorUnpacker
{
    public int X;
    public int Width;
    public int Y;
    public int Height;
    public float BlueLevel;
    public float RedLevel;
    public float GreenLevel;
    public float AlphaLevel;

    public ColorUnpacker(int X, int Y, int Width, int Height, int color)
    {
        this.X = X;
        this.Y = Y;
        this.Width = Width;
        this.Height = Height;
        UnpackRgbBytes(color);
    }

    public void UnpackRgbBytes(int color)
    {
        // Shifts bind before the mask, so 0x00FF8000 gives red 0, green 128 and blue 255, and each
        // is then divided by 256f.
        var red = color & 255;
        var green = color >> 8 & 255;
        var blue = color >> 16 & 255;
        this.RedLevel = red / 256f;
        this.GreenLevel = green / 256f;
        this.BlueLevel = blue / 256f;
        this.AlphaLevel = 255;
    }
}

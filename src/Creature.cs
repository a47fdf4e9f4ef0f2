/*
 * Holds one scenery piece and draws it. LoadBlendLayer fills the shared Cache under
 * ObjectId+"blend"+Variant, either from saved bytes or by running effects on the plain image
 * cached under ObjectId alone. DrawThirdLayer then reads from that cache, so the load must come
 * first for a blended image to show. DrawThirdLayer picks an image, stores parallax shifts in
 * DrawOffsetX/Y, culls against the camera view and may add a mirrored copy. The static id arrays
 * feed IsRestrictedZone and IsSpecialId, and the two static lists answer key lookups.
 */
using System;
using UnityEngine;
using System.IO.Compression;

public class Creature
{
    public int ExtraCounter;
    public int Layer;
    public short ObjectId;
    public int PosX;
    public int PosY;
    public int OffsetX;
    public int OffsetY;
    public sbyte Variant;
    public int Flags;
    public int[] Frames;
    public int[] Slots;
    public int DrawOffsetX;
    public int DrawOffsetY;
    public static sbyte[] KeyBytes;

    public static CacheStore Cache = new CacheStore();
    public static ObjectList PrimaryList = new ObjectList();
    public static ObjectList SecondaryList = new ObjectList();
    /// <summary>
    /// Some ids appear twice. That does not change the result, since the lookup only asks whether
    /// any entry matches.
    /// </summary>
    public static int[] ExcludedIds = new int[] { 79, 80, 81, 82, 83, 84, 85, 86, 87, 88, 89, 90, 91, 92, 95, 144, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 132, 133, 134, 139, 140, 141, 142, 143, 144, 145, 146, 147, 171, 121, 122, 229, 218 };
    /// <summary>
    /// Ids listed here get the slow two-axis parallax in DrawThirdLayer, unless Variant is 4.
    /// </summary>
    public static int[] SpecialIds = new int[] { 79, 80, 81, 85, 86, 90, 91, 92, 99, 100, 101, 102, 103, 104, 105, 106, 107, 108 };

    public void LoadBlendLayer()
    {
        // Returns early when the plain image will be drawn anyway, or when the blend is already
        // cached. This means each id and variant pair is built at most once.
        if (IsRestrictedZone() || Variant == 2 || Variant == 4 || Cache.ContainsKey(ObjectId + "blend" + Variant))
        {
            return;
        }
        PixelImage image = (PixelImage)Cache.Get(ObjectId + "");
        // Images 4 pixels wide or narrower never get a blend entry.
        if (image != null && image.GetWidthCopy() > 4)
        {
            // The saved bytes are keyed by scale, id and variant. If none are stored, the blend is
            // generated from the plain image.
            sbyte[] data = SaveStorage.LoadBytesPlain("x" + UiPainter.Scale + "blend" + ObjectId + "layer" + Variant);
            if (data == null)
            {

                Cache.Put(ObjectId + "blend" + Variant, ImageEffectRouter.ApplyBlendLayerEffects(image, Variant, ObjectId));
                return;
            }
            PixelImage value = PixelImage.CreateImageFromSignedSpan(data, 0, data.Length);
            Cache.Put(ObjectId + "blend" + Variant, value);
        }
    }

    public void DrawThirdLayer(UiPainter painter)
    {
        if (Player.IsFullLayout || ObjectId == 279 && Level.GetInstance().MapTimer >= 110)
        {
            return;
        }
        int cameraX = Level.CameraX;
        int cameraY = Level.CameraY;
        PixelImage image = null;
        // Variants 2 and 4, and restricted pieces, use the plain image. Every other piece uses its
        // blended image.
        image = ((Variant != 2 && Variant != 4) 
            ? (IsRestrictedZone() ? ((PixelImage)Cache.Get(ObjectId + "")) : ((PixelImage)Cache.Get(ObjectId + "blend" + Variant))) 
            : ((PixelImage)Cache.Get(ObjectId + "")));
        if (image == null || ObjectId == 96)
        {
            return;
        }
        // Moves at half camera speed. For example, cameraX 400 gives DrawOffsetX -100. The offsets
        // stay on the instance, so variants that no branch sets keep their earlier value.
        if (Variant == 4)
        {
            DrawOffsetX = -cameraX / 2 + 100;
        }
        if (ObjectId == 28 && Variant == 3)
        {
            DrawOffsetX = -cameraX / 3 + 200;
        }
        if ((ObjectId == 67 || ObjectId == 68 || ObjectId == 69 || ObjectId == 70) && Variant == 3)
        {
            DrawOffsetX = -cameraX / 3 + 200;
        }
        // Special pieces drift by cameraX/16 and cameraY/32. For example, cameraX 320 and cameraY
        // 160 give DrawOffsetX 30 and DrawOffsetY -10.
        if (IsSpecialId() && Variant < 4)
        {
            DrawOffsetX = -(cameraX >> 4) + 50;
            DrawOffsetY = (cameraY >> 5) - 15;
        }
        int drawX = PosX + OffsetX + DrawOffsetX;
        int drawY = PosY + OffsetY + DrawOffsetY;
        // The piece is drawn only if its shifted rectangle overlaps or touches the camera view.
        if (PosX + OffsetX + image.ScaledWidthAlt() + DrawOffsetX >= cameraX && PosX + OffsetX + DrawOffsetX <= cameraX + GameState.Width && PosY + OffsetY + DrawOffsetY + image.ScaledHeight() >= cameraY && PosY + OffsetY + DrawOffsetY <= cameraY + GameState.Height)
        {
            painter.RenderTexture(image, 0, 0, UiPainter.GetAssetMode(image), UiPainter.GetAssetFlag(image), Layer, PosX + OffsetX + DrawOffsetX, PosY + OffsetY + DrawOffsetY, 0);
            if (ObjectId == 11 && TileMapRenderer.CurrentKey != 122)
            {
                // For id 11, draws a 48x14 strip starting 24 pixels down. It holds two 24-wide
                // tiles whose source row flips every 4 frames: FrameCount%8>>2 gives 0 for frames
                // 0-3 and 1 for frames 4-7. The clip is then reset to the full view.
                painter.SetClipRect(drawX, drawY + 24, 48, 14);
                for (int i = 0; i < 2; i++)
                {
                    painter.RenderTexture(TileMapRenderer.WebsiteTileImage, 0, (GameState.FrameCount % 8 >> 2) * 24, 24, 24, 0, drawX + i * 24, drawY + 24, 0);
                }
                painter.SetClipRect(Level.CameraX, Level.CameraY, Level.ViewWidth, Level.ViewHeight);
            }
        }
        // When the action key is active, some ids above 137 also get a copy mirrored to
        // TileMapRenderer.PixelWidth minus x. This excludes the listed ids and the range 241-265,
        // and the copy is culled the same way.
        if (TileMapRenderer.IsActionKey() && ObjectId > 137 && ObjectId != 156 && ObjectId != 159 && ObjectId != 157 && ObjectId != 165 && ObjectId != 167 && ObjectId != 168 && ObjectId != 169 && ObjectId != 170 && ObjectId != 238 && TileMapRenderer.PixelWidth - (PosX + OffsetX + DrawOffsetX) >= cameraX && TileMapRenderer.PixelWidth - (PosX + OffsetX + DrawOffsetX + image.ScaledWidthAlt()) <= cameraX + GameState.Width && PosY + OffsetY + DrawOffsetY + image.ScaledHeight() >= cameraY && PosY + OffsetY + DrawOffsetY <= cameraY + GameState.Height && (ObjectId < 241 || ObjectId >= 266))
        {
            painter.RenderTexture(image, 0, 0, UiPainter.GetAssetMode(image), UiPainter.GetAssetFlag(image), 2, TileMapRenderer.PixelWidth - (PosX + OffsetX + DrawOffsetX), PosY + OffsetY + DrawOffsetY, RecordKeys.FlagMaskThree);
        }
    }

    /// <summary>
    /// Called when a map loads at UiPainter.Scale 1, like SpriteCache.OnSceneExit; nothing of
    /// Creature runs on a clock, so there is nothing to stop.
    /// </summary>
    public static void StopTimer()
    {
    }

    public bool IsSpecialId()
    {
        for (int i = 0; i < SpecialIds.Length; i++)
        {
            if (ObjectId == SpecialIds[i])
            {
                return true;
            }
        }
        return false;
    }

    public bool IsRestrictedZone()
    {
        // Scale 1 or the fire key makes every piece restricted, whatever its id.
        if (UiPainter.Scale == 1)
        {
            return true;
        }
        if (TileMapRenderer.IsFireKey())
        {
            return true;
        }
        for (int i = 0; i < ExcludedIds.Length; i++)
        {
            if (ObjectId == ExcludedIds[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks each entry in turn with string Equals, so the cost grows with the list length.
    /// </summary>
    public static bool ContainsPrimaryEntry(string key)
    {
        for (int i = 0; i < PrimaryList.ItemCount(); i++)
        {
            if (((string)PrimaryList.PeekItem(i)).Equals(key))
            {
                return true;
            }
        }
        return false;
    }

    public static bool ContainsSecondaryKey(string key)
    {
        for (int i = 0; i < SecondaryList.ItemCount(); i++)
        {
            if (((string)SecondaryList.PeekItem(i)).Equals(key))
            {
                return true;
            }
        }
        return false;
    }

}

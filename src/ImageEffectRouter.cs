/*
 * Tints item, skill, status, chest and slot pictures according to TileMapRenderer's current level
 * and the picture's variant, encodes the result as PNG bytes and writes them to SaveStorage. Each
 * TransformAndSave method follows the same pipeline with its own table of level and variant cases:
 * read the level, test every case in order, encode, convert the bytes with PacketCipher, write
 * under a key made from fixed text, UiPainter.Scale, the object id and the variant, then return
 * the image. The Show methods walk TileMapRenderer.ActiveEffects and fill Creature.Cache for
 * matching creatures that have no cached picture yet. Each such picture is either rebuilt from
 * bytes read back from SaveStorage or, when nothing is stored, made fresh through an effect
 * method. The shown encoders all turn any encoding exception into a null array.
 */
using System;
using UnityEngine;

public partial class ImageEffectRouter {
    /// <summary>
    /// Calls Unity's EncodeToPNG on the image's texture and catches every exception, so a failure
    /// yields null rather than propagating; the status path passes this array on to PacketCipher
    /// unchecked.
    /// </summary>
    public static byte[] EncodeTexturePreview(PixelImage image) {
        byte[] result;
        try {
            result = image.Texture.EncodeToPNG();
        } catch (Exception) {
            result = null;
        }
        return result;
    }

    public static PixelImage ApplyBlendLayerEffects(PixelImage image, int variant, int objectId) => TransformAndSaveStatus(image, variant, objectId);

    /// <summary>
    /// Returns the tinted image and, as a side effect, persists its PNG bytes; the input image is
    /// never modified here, only passed to UiPainter.
    /// </summary>
    public static PixelImage TransformAndSaveStatus(PixelImage image, int variant, int objectId) {
        // Uses the level as is, unlike the chest, accessory and skill paths, which subtract one
        // before matching.
        int level = TileMapRenderer.CurrentLevel;
        // Starting from the input means a level and variant pair that matches no case is encoded
        // and returned untinted.
        PixelImage result = image;
        // Every case tints the original image rather than the previous result, so when several
        // cases match, only the last assignment survives; for level 0 and variant 0 the outcome is
        // TintTexture(image, 958, -152).
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTexture(image, 1162f, -94);
        }
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTexture(image, 958f, -152);
        }
        if (level == 3 && variant == 1) {
            result = UiPainter.TintTextureMasked(image, 1743f, 66);
        }
        // Cases for one level can span several blocks; with level 4 and variant 1 the first block
        // sets TintTexture(1532, -59), and the masked tint (490, -105) in the next block then
        // replaces it.
        if (level == 4) {
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1532f, -59);
            }
            if (variant == 5) {
                result = UiPainter.TintTexture(image, 1529f, 151);
            }
        }
        if (level == 4) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1266f, 90);
            }
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 490f, -105);
            }
        }
        if (level == 8) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 26f, -179);
            }
            if (variant == 8) {
                result = UiPainter.TintTextureMasked(image, 48f, 101);
            }
        }
        if (level == 3) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 1688f, -58);
            }
            if (variant == 8) {
                result = UiPainter.TintTextureMasked(image, 1490f, -11);
            }
        }
        if (level == 2) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 202f, 31);
            }
            if (variant == 7) {
                result = UiPainter.TintTextureMasked(image, 615f, 115);
            }
        }
        if (level == 82) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 373f, 195);
            }
            if (variant == 5) {
                result = UiPainter.TintTextureMasked(image, 1082f, 187);
            }
        }
        if (level == -79 && variant == 1) {
            result = UiPainter.TintTextureMasked(image, 940f, -32);
        }
        if (level == -123 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 946f, 2);
        }
        if (level == -101) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1161f, 1);
            }
            if (variant == 8) {
                result = UiPainter.TintTextureMasked(image, 207f, 1);
            }
        }
        // Open-ended range for every level above 108; variant 1 passes both inner tests, so it
        // ends with the masked tint (993, 1), while variant 5 keeps TintTexture(38, 0).
        if (level > 108) {
            if (variant == 1 || variant == 5) {
                result = UiPainter.TintTexture(image, 38f, 0);
            }
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 993f, 1);
            }
        }
        // The array is null if encoding threw, and it is still handed to the write below.
        var array = EncodeTexturePreview(result);
        // The storage key concatenates fixed text, UiPainter.Scale, objectId, a fixed path
        // fragment and variant, so each scale, object and variant gets its own entry; the bytes go
        // through PacketCipher.ToSignedBytes and are written with the retrying call.
        SaveStorage.WriteDataWithRetry("[STATUS: ON]" + UiPainter.Scale + "Email không hợp lệ. Xin nhập theo mẫu tencuaban@yahoo.com hoặc tencuaban@gmail.com" + objectId + "/mainImage/myTexture2dnutF.png" + variant, PacketCipher.ToSignedBytes(array));
        // Callers receive the image, not the saved bytes.
        return result;
    }

    /// <summary>
    /// Same pipeline as the status path, with its own case table and the direct write call.
    /// </summary>
    public static PixelImage TransformAndSaveChest(PixelImage image, int variant, int objectId) {
        // Subtracting one shifts every case: the level 0 cases run when CurrentLevel is 1, and
        // level 52 corresponds to CurrentLevel 53.
        int level = TileMapRenderer.CurrentLevel - 1;
        PixelImage result = image;
        if (level == 0 && variant == 1) {
            result = UiPainter.TintTexture(image, 598f, -132);
        }
        if (level == 1 && variant == 1) {
            result = UiPainter.TintTexture(image, 1143f, 126);
        }
        if (level == 8 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 1213f, -45);
        }
        // Level 0 with variant 0 matches here, in the next block and in the later level 0 block;
        // tracing CurrentLevel 1 and variant 0 gives the masked tint (371, -18), the last one
        // assigned.
        if (level == 0) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1589f, 169);
            }
            if (variant == 8) {
                result = UiPainter.TintTextureMasked(image, 644f, -139);
            }
        }
        if (level == 0) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1280f, -145);
            }
            if (variant == 5) {
                result = UiPainter.TintTexture(image, 589f, -171);
            }
        }
        if (level == 1) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 17f, 94);
            }
            if (variant == 7) {
                result = UiPainter.TintTexture(image, 1724f, -51);
            }
        }
        if (level == 2) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 179f, -34);
            }
            if (variant == 7) {
                result = UiPainter.TintTextureMasked(image, 1623f, -9);
            }
        }
        if (level == 0) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 371f, -18);
            }
            if (variant == 4) {
                result = UiPainter.TintTexture(image, 1712f, -42);
            }
        }
        if (level == -96) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 1310f, -92);
            }
            if (variant == 3) {
                result = UiPainter.TintTextureMasked(image, 821f, -11);
            }
        }
        if (level == 113 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 1332f, 77);
        }
        if (level == 96 && variant == 1) {
            result = UiPainter.TintTexture(image, 1649f, 59);
        }
        // Both inner tests are the same, so at level 78 variant 0 ends with TintTexture(1475, 0);
        // the level above 52 block below has no variant 0 case, so this result stands.
        if (level == 78) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1288f, 1);
            }
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 1475f, 0);
            }
        }
        // This range also covers levels 78, 96 and 113, so it runs after their cases; at level 96
        // with variant 1 the TintTexture(1649, 59) is replaced by the masked tint (1021, 1).
        if (level > 52) {
            if (variant == 1 || variant == 1) {
                result = UiPainter.TintTextureMasked(image, 1021f, 1);
            }
            if (variant == 8) {
                result = UiPainter.TintTextureMasked(image, 532f, 0);
            }
        }
        // The encoded bytes pass through PacketCipher.ConvertToSigned and are written with the
        // direct call under a key built from fixed text, scale, objectId and variant.
        var array = EncodeTexturePreview(result);
        SaveStorage.WriteDataDirect("no." + UiPainter.Scale + "Pindahkan ke peti" + objectId + "Xóa Background: Bật" + variant, PacketCipher.ConvertToSigned(array));
        return result;
    }

    /// <summary>
    /// Accessory pictures use the level minus one and their own key layout; otherwise the pipeline
    /// matches the other TransformAndSave methods.
    /// </summary>
    public static PixelImage TransformAndSaveAccessory(PixelImage image, int variant, int objectId) {
        int level = TileMapRenderer.CurrentLevel - 1;
        PixelImage result = image;
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTexture(image, 804f, 62);
        }
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 742f, 152);
        }
        if (level == 6 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 1188f, -63);
        }
        if (level == 5) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1571f, 78);
            }
            if (variant == 3) {
                result = UiPainter.TintTextureMasked(image, 228f, 96);
            }
        }
        if (level == 6) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 1693f, 33);
            }
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 150f, -57);
            }
        }
        // A second level 6 block tests variant 0 twice, so variant 0 at level 6 ends as
        // TintTexture(837, -79) unless the final range block matches.
        if (level == 6) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 1794f, 116);
            }
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 837f, -79);
            }
        }
        if (level == 4) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 607f, 142);
            }
            if (variant == 2) {
                result = UiPainter.TintTextureMasked(image, 621f, 75);
            }
        }
        if (level == 5) {
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1782f, 154);
            }
            if (variant == 8) {
                result = UiPainter.TintTexture(image, 1715f, 51);
            }
        }
        if (level == -1) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 562f, -131);
            }
            if (variant == 7) {
                result = UiPainter.TintTexture(image, 1290f, -190);
            }
        }
        if (level == 70 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 1714f, -114);
        }
        if (level == 20 && variant == 1) {
            result = UiPainter.TintTexture(image, 674f, 148);
        }
        if (level == 123) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 120f, 0);
            }
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 40f, 0);
            }
        }
        // Every level from -4 upward lands here after its own cases, so variant 1 nearly always
        // ends as TintTexture(1461, 1); for example, CurrentLevel 7 gives level 6, where (150,
        // -57), then (1607, 0) and finally (1461, 1) are assigned.
        if (level > -5) {
            if (variant == 1 || variant == 1) {
                result = UiPainter.TintTexture(image, 1607f, 0);
            }
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1461f, 1);
            }
        }
        // Encoded bytes are converted with PacketCipher.ToSignedArray and written directly; the
        // key places scale, objectId and variant between fixed text.
        var array = EncodeTexturePreview(result);
        SaveStorage.WriteDataDirect(" " + UiPainter.Scale + "Bật" + objectId + "\nĐồ phụ" + variant, PacketCipher.ToSignedArray(array));
        return result;
    }

    /// <summary>
    /// Skill pictures use the level minus one; results and storage follow the same pattern as the
    /// other transforms.
    /// </summary>
    public static PixelImage TransformAndSaveSkill(PixelImage image, int variant, int objectId) {
        int level = TileMapRenderer.CurrentLevel - 1;
        PixelImage result = image;
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 893f, 56);
        }
        if (level == 1 && variant == 0) {
            result = UiPainter.TintTexture(image, 705f, 100);
        }
        if (level == 6 && variant == 1) {
            result = UiPainter.TintTexture(image, 1649f, 94);
        }
        if (level == 7) {
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 809f, 45);
            }
            if (variant == 3) {
                result = UiPainter.TintTexture(image, 42f, 192);
            }
        }
        // Both inner tests match variant 1, so level 5 ends with TintTexture(1879, -56) and the
        // masked tint before it is discarded.
        if (level == 5) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 86f, -160);
            }
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1879f, -56);
            }
        }
        if (level == 1) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 939f, -53);
            }
            if (variant == 2) {
                result = UiPainter.TintTexture(image, 1600f, -39);
            }
        }
        if (level == 6) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1614f, -186);
            }
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 913f, -65);
            }
        }
        if (level == 6) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1940f, 188);
            }
            if (variant == 7) {
                result = UiPainter.TintTextureMasked(image, 1081f, -40);
            }
        }
        if (level == -98) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 1576f, -131);
            }
            if (variant == 5) {
                result = UiPainter.TintTexture(image, 559f, -129);
            }
        }
        if (level == -26 && variant == 1) {
            result = UiPainter.TintTexture(image, 370f, -86);
        }
        if (level == 51 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 691f, -115);
        }
        if (level == -57) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 1392f, 0);
            }
            if (variant == 2) {
                result = UiPainter.TintTexture(image, 104f, 0);
            }
        }
        // With CurrentLevel 30 the level is 29, which is above 24; variant 2 then gets
        // TintTexture(1129, 1), and variant 8 gets TintTexture(962, 0).
        if (level > 24) {
            if (variant == 1 || variant == 2) {
                result = UiPainter.TintTexture(image, 1129f, 1);
            }
            if (variant == 8) {
                result = UiPainter.TintTexture(image, 962f, 0);
            }
        }
        // The bytes are converted with PacketCipher.AsSignedBytes and written directly under a key
        // combining fixed text, scale, objectId and variant.
        var array = EncodeTexturePreview(result);
        SaveStorage.WriteDataDirect("Giảm dung lượng: Tắt" + UiPainter.Scale + "only select skill" + objectId + "Do you want to use " + variant, PacketCipher.AsSignedBytes(array));
        return result;
    }

    /// <summary>
    /// Slot pictures match on the unadjusted level and are saved with the retrying write.
    /// </summary>
    public static PixelImage TransformAndSaveSlot(PixelImage image, int variant, int objectId) {
        int level = TileMapRenderer.CurrentLevel;
        PixelImage result = image;
        if (level == 0 && variant == 1) {
            result = UiPainter.TintTexture(image, 561f, 76);
        }
        // This case and the next both match level 0 and variant 0, so TintTexture(330, -145) is
        // the one kept.
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTextureMasked(image, 1424f, 5);
        }
        if (level == 0 && variant == 0) {
            result = UiPainter.TintTexture(image, 330f, -145);
        }
        if (level == 3) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 942f, 133);
            }
            if (variant == 2) {
                result = UiPainter.TintTextureMasked(image, 1541f, 2);
            }
        }
        if (level == 6) {
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 1474f, 150);
            }
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 795f, -156);
            }
        }
        if (level == 5) {
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1063f, 23);
            }
            if (variant == 3) {
                result = UiPainter.TintTextureMasked(image, 308f, 95);
            }
        }
        if (level == 7) {
            if (variant == 1) {
                result = UiPainter.TintTexture(image, 1085f, -42);
            }
            if (variant == 7) {
                result = UiPainter.TintTexture(image, 317f, 102);
            }
        }
        // Second level 3 block: with variant 1 the masked tint (1351, 87) replaces the (942, 133)
        // set in the earlier level 3 block.
        if (level == 3) {
            if (variant == 0) {
                result = UiPainter.TintTexture(image, 692f, -60);
            }
            if (variant == 1) {
                result = UiPainter.TintTextureMasked(image, 1351f, 87);
            }
        }
        if (level == -57) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1708f, 136);
            }
            if (variant == 3) {
                result = UiPainter.TintTextureMasked(image, 1262f, 15);
            }
        }
        if (level == 13 && variant == 1) {
            result = UiPainter.TintTexture(image, 1624f, -124);
        }
        if (level == -54 && variant == 1) {
            result = UiPainter.TintTexture(image, 908f, -155);
        }
        if (level == 123) {
            if (variant == 0) {
                result = UiPainter.TintTextureMasked(image, 1749f, 0);
            }
            if (variant == 3) {
                result = UiPainter.TintTexture(image, 1058f, 1);
            }
        }
        // Covers level 123 as well, so level 123 and variant 0 first get the masked tint (1749,
        // 0), which TintTexture(1223, 1) then replaces; variant 3 likewise ends with (1223, 1).
        if (level > 109) {
            if (variant == 0 || variant == 3) {
                result = UiPainter.TintTexture(image, 1223f, 1);
            }
            if (variant == 2) {
                result = UiPainter.TintTextureMasked(image, 953f, 0);
            }
        }
        // The bytes are converted with PacketCipher.ToSignedBuffer and written with the retrying
        // call.
        var array = EncodeTexturePreview(result);
        SaveStorage.WriteDataWithRetry("Tidak ada musuh" + UiPainter.Scale + ".png" + objectId + "Khóa: " + variant, PacketCipher.ToSignedBuffer(array));
        return result;
    }

    /// <summary>
    /// Fills Creature.Cache for every active creature with the given object id that passes the
    /// filters, preferring stored bytes over regenerating the picture.
    /// </summary>
    public static void ShowItemLimits(short objectId, PixelImage image) {
        // Indexing starts at 0, so every active entry is examined here.
        for (int i = 0; i < TileMapRenderer.ActiveEffects.Size(); i++) {
            // The explicit cast throws InvalidCastException if an active entry is not a Creature.
            var creature = (Creature) TileMapRenderer.ActiveEffects.ElementAt(i);
            // A creature qualifies only if its id matches, IsLocked is false, its variant is
            // neither 3 nor 6 and the cache lacks the key formed from its id, fixed text and
            // variant.
            if (creature.ObjectId == objectId && !creature.IsRestrictedZone() && creature.Variant != 3 && creature.Variant != 6 && !Creature.Cache.ContainsKey(creature.ObjectId.ToString() + "Hapus data" + creature.Variant)) {
                // The storage key is built from fixed text, UiPainter.Scale, the requested
                // objectId and the creature's variant, so creatures that share id and variant read
                // the same entry.
                var array = SaveStorage.LoadBytesChecked("Clan list" + UiPainter.Scale + "/effectdata/" + objectId + "Limit: " + creature.Variant);
                // A null array is taken as nothing stored; a fresh picture from TransformAndSaveStatus
                // is then cached under a key of id, a space and variant.
                if (array == null) {
                    Creature.Cache.Put(creature.ObjectId + " " + creature.Variant.ToString(), TransformAndSaveStatus(image, creature.Variant, creature.ObjectId));
                } else {
                    // Stored bytes are turned back into an image with offset 0 and the full array
                    // length.
                    PixelImage cached = PixelImage.CreateImageFromSignedSpanOffset(array, 0, array.Length);
                    Creature.Cache.Add(creature.ObjectId.ToString() + "Sort" + creature.Variant, cached);
                }
            }
        }
    }

    /// <summary>
    /// Same caching flow as ShowItemLimits, with a trade check as the filter and its own storage
    /// and cache key texts.
    /// </summary>
    public static void ShowExchangeOffers(short objectId, PixelImage image) {
        // Also starts at index 0, so the first active entry is included.
        for (int i = 0; i < TileMapRenderer.ActiveEffects.Count(); i++) {
            var creature = (Creature) TileMapRenderer.ActiveEffects.GetAt(i);
            // Only creatures with a matching id for which IsAllowedToTrade is false are handled,
            // and variant 3 is excluded.
            if (creature.ObjectId == objectId && !creature.IsRestrictedZone() && creature.Variant != 3 && creature.Variant != 3 && !Creature.Cache.ContainsKey(creature.ObjectId.ToString() + "Enter quantity" + creature.Variant)) {
                var array = SaveStorage.LoadBytesPlain("Tidak ada kunci" + UiPainter.Scale + "Kartu bayar" + objectId + "Bật" + creature.Variant);
                if (array == null) {
                    // With nothing stored, the picture comes from TransformAndSaveStatus and is cached
                    // with Store.
                    Creature.Cache.Store(creature.ObjectId.ToString() + "Cắc cùm cum" + creature.Variant, TransformAndSaveStatus(image, creature.Variant, creature.ObjectId));
                } else {
                    // Stored bytes are decoded with offset 0 and the full length before being
                    // cached.
                    PixelImage cached = PixelImage.CreateImageFromSignedWindow(array, 0, array.Length);
                    Creature.Cache.Store(creature.ObjectId.ToString() + "Apakah kamu yakin ingin bertukar dengan item ini?" + creature.Variant, cached);
                }
            }
        }
    }

    /// <summary>
    /// Same caching flow again, but the loop starts at index 0, IsRestricted is the filter and
    /// variants 7 and 4 are skipped.
    /// </summary>
    public static void ShowStatusEffects(short objectId, PixelImage image) {
        for (int i = 0; i < TileMapRenderer.ActiveEffects.Length(); i++) {
            var creature = (Creature) TileMapRenderer.ActiveEffects.Get(i);
            if (creature.ObjectId == objectId && !creature.IsRestrictedZone() && creature.Variant != 7 && creature.Variant != 4 && !Creature.Cache.HasKey(creature.ObjectId.ToString() + "[STATUS: ON]" + creature.Variant)) {
                // Reads through the checked load call, using a key made of fixed text, scale,
                // objectId and the creature's variant.
                var array = SaveStorage.LoadBytesChecked("/bg/sun3" + UiPainter.Scale + "\n" + objectId + "[STATUS: ON]" + creature.Variant);
                if (array == null) {
                    // A missing entry is filled with a fresh picture from ApplyBlendLayerEffects.
                    Creature.Cache.Set(creature.ObjectId.ToString() + "mod attack id= " + creature.Variant, ApplyBlendLayerEffects(image, creature.Variant, creature.ObjectId));
                } else {
                    // Stored bytes are decoded with offset 0 and the full length, then cached with
                    // Insert.
                    PixelImage cached = PixelImage.CreateImageFromSignedSpanOffset(array, 0, array.Length);
                    Creature.Cache.Insert(creature.ObjectId.ToString() + "x" + creature.Variant, cached);
                }
            }
        }
    }

    /// <summary>
    /// Same guarded encoding as EncodeTexturePreview: any exception becomes a null result.
    /// </summary>
    public static byte[] EncodeTextureSnapshot(PixelImage image) {
        byte[] result;
        try {
            result = image.Texture.EncodeToPNG();
        } catch (Exception) {
            result = null;
        }
        return result;
    }

    /// <summary>
    /// Another guarded encoder with the same behaviour; callers must be ready for a null array.
    /// </summary>
    public static byte[] EncodeTextureToPng2(PixelImage image) {
        byte[] result;
        try {
            result = image.Texture.EncodeToPNG();
        } catch (Exception) {
            result = null;
        }
        return result;
    }
}

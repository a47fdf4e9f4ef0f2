/*
 * Reads a map-load message field by field from a Frame and rebuilds the client's view of the map
 * in a fixed order: player position, moving actors, monsters, NPCs, dropped items, decorative
 * objects with their cached images, then name pairs and the scene type. Every field is read in the
 * order the message carries it, so branches that ignore data still read it to keep later reads
 * aligned. Monster keys, the object image cache and animation objects are pruned after each
 * rebuild, using lists and registries that were cleared before it, so that only entries used by
 * the new map stay. The smaller handlers update the player's class, daily attendance states and a
 * record list, and GetInstance lazily creates the shared handler.
 */
using System;
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    /// <summary>
    /// The whole load sits in one try block, so a failed read or parse stops at that point and
    /// leaves the steps already done in place.
    /// </summary>
    public void LoadMapInfo(Frame frame)
    {
        try
        {
            // Sprites held by SpriteCache are released only when UiPainter.Scale is 1; image
            // caching further down also branches on this scale.
            if (UiPainter.Scale == 1)
            {
                SpriteCache.OnSceneExit();
            }

            // Each of the three Player.GetLocal() results gets the same X in a different field:
            // AHDAMBBONIE, MKDBKPAHPEE and PosX.
            Player playerForX = Player.GetLocal();
            Player playerForXCopy = Player.GetLocal();
            Player playerForXOrigin = Player.GetLocal();

            short playerX = frame.GetHeaderPair().ReadInt16BigEndian();
            playerForXOrigin.AHDAMBBONIE = playerX;
            playerForXCopy.MKDBKPAHPEE = playerX;
            playerForX.PosX = playerX;

            // The Y value is handled the same way, stored in IJNNEKBGBNA, JCNNIHJDDIA and
            // PosY.
            Player playerForY = Player.GetLocal();
            Player playerForYCopy = Player.GetLocal();
            Player playerForYOrigin = Player.GetLocal();

            short playerY = frame.GetHeaderPair().ReadInt16BigEndian();
            playerForYOrigin.IJNNEKBGBNA = playerY;
            playerForYCopy.JCNNIHJDDIA = playerY;
            playerForY.PosY = playerY;

            // This runs after the writes above, so PKPEPNLBGCD and IEGFNCOJCKM take the
            // PosX and PosY values now held by Player.GetLocal().
            Player.GetLocal().PKPEPNLBGCD = Player.GetLocal().PosX;
            Player.GetLocal().IEGFNCOJCKM = Player.GetLocal().PosY;

            MathTables.LogStatus("head= " + Player.GetLocal().AvatarId + " body= " + Player.GetLocal().BodyId + " left= " + Player.GetLocal().LegId + " x= " + Player.GetLocal().PosX + " y= " + Player.GetLocal().PosY + " chung toc= " + Player.GetLocal().EINPBFKJLIF);
            // FacingSign is set to 1 within 100 of the left edge and to -1 within 100 of the
            // right edge. Otherwise it keeps its old value. With MapWidth 1000, X 50 gives 1, X
            // 950 gives -1 and X 500 changes nothing.
            if (Player.GetLocal().PosX >= 0 && Player.GetLocal().PosX <= 100)
            {
                Player.GetLocal().FacingSign = 1;
            }
            else if (Player.GetLocal().PosX >= (int)TileMapRenderer.MapWidth - 100 && Player.GetLocal().PosX <= TileMapRenderer.MapWidth)
            {
                Player.GetLocal().FacingSign = -1;
            }

            GameState.DebugMark("SA75x4", 2);
            int count = frame.GetHeaderPair().ReadSByteOrThrow();
            MathTables.LogStatus("vGo size= " + count);
            // When PIDKCFIMBCD is false, the offsets on Level.WorldStatus are set to the player's
            // position minus the static Level.CameraX and Level.CameraY.
            if (!Level.WorldStatus.PIDKCFIMBCD)
            {
                Level.WorldStatus.OALOLHGFCID = Player.GetLocal().PosX - Level.CameraX;
                Level.WorldStatus.OLBFLMHFDEP = Player.GetLocal().PosY - Level.CameraY;
            }

            // C# evaluates arguments left to right, so each actor consumes four shorts, two
            // IsNextPositive values and one ReadStringBlockPlain string, in the constructor's parameter order.
            for (int i = 0; i < count; i++)
            {
                new MovingActor(frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().ReadStringBlockPlain());
            }

            // Assets are unloaded and the garbage collector runs between the actor and monster
            // sections, before many new objects are allocated.
            Resources.UnloadUnusedAssets();
            GC.Collect();

            GameState.DebugMark("SA75x5", 2);
            count = frame.GetHeaderPair().ReadSByteOrThrow();
            // Monster.RegisteredKeys is cleared before this map's monsters are built, so the
            // IsRegistered check after the loop sees only keys added from this point on.
            Monster.RegisteredKeys.Clear();
            // The loop index is an sbyte and becomes each monster's id, which also drives the
            // facing and offset choices below.
            for (sbyte monsterIndex = 0; monsterIndex < count; monsterIndex++)
            {
                // Fifteen fields are read per monster in parameter order. IsEnraged is read after
                // construction because it follows these fields in the message.
                Monster monster = new Monster(monsterIndex, frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().IsNextPositive(), frame.GetHeaderPair().ReadSByteOrThrow(), frame.GetHeaderPair().ReadSByteOrThrow(), frame.GetHeaderPair().ReadInt64BigEndian(), frame.GetHeaderPair().ReadSByteOrThrow(), frame.GetHeaderPair().ReadInt64BigEndian(), frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().ReadInt16BigEndian(), frame.GetHeaderPair().ReadSByteOrThrow(), frame.GetHeaderPair().ReadSByteOrThrow());
                // The path target starts at the spawn position, before any X offset below is
                // applied.
                monster.PathTargetX = monster.PosX;
                monster.PathTargetY = monster.PosY;
                monster.IsEnraged = frame.GetHeaderPair().IsNextPositive();
                // For types whose table entry has a nonzero Flags, every third index faces
                // -1 and the rest face 1. X is then shifted by 10 - index % 20, so index 3 moves
                // by +7, index 15 by -5 and index 25 by +5.
                if (Monster.MonsterTable[monster.TypeIndex].Flags != 0)
                {
                    if (monsterIndex % 3 == 0)
                    {
                        monster.FacingDirection = -1;
                    }
                    else
                    {
                        monster.FacingDirection = 1;
                    }

                    monster.PosX += 10 - monsterIndex % 20;
                }

                monster.ClearOthersOnRespawn = false;

                Character character = null;
                Monster2 monster2 = null;
                Fighter fighter = null;
                ActorState actorState = null;
                // Types 70, 71 and 72 get their own Character, Monster2 or Fighter object at the
                // monster's position. The Fighter is always given 3 in place of monster.Level.
                if (monster.TypeIndex == 70)
                {
                    character = new Character(monsterIndex, (short)monster.PosX, (short)monster.PosY, 70, monster.CurrentHp, monster.MaxHp, monster.Level);
                }

                if (monster.TypeIndex == 71)
                {
                    monster2 = new Monster2(monsterIndex, (short)monster.PosX, (short)monster.PosY, 71, monster.CurrentHp, monster.MaxHp, monster.Level);
                }

                if (monster.TypeIndex == 72)
                {
                    fighter = new Fighter(monsterIndex, (short)monster.PosX, (short)monster.PosY, 72, monster.CurrentHp, monster.MaxHp, 3);
                }

                // An enraged monster of any type gets an ActorState, and that object takes
                // priority in the chain below.
                if (monster.IsEnraged)
                {
                    actorState = new ActorState(monsterIndex, (short)monster.PosX, (short)monster.PosY, monster.TypeIndex, monster.CurrentHp, monster.MaxHp, monster.Level);
                }

                // Only one object per monster enters Level.MonsterList: ActorState first, then
                // Character, Monster2 or Fighter, and otherwise the plain Monster.
                if (actorState != null)
                {
                    Level.MonsterList.Add(actorState);
                }
                else if (character != null)
                {
                    Level.MonsterList.Add(character);
                }
                else if (monster2 != null)
                {
                    Level.MonsterList.Add(monster2);
                }
                else if (fighter != null)
                {
                    Level.MonsterList.Add(fighter);
                }
                else
                {
                    Level.MonsterList.Add(monster);
                }
            }

            // Spawn-history keys with no registration this map have their MonsterTable entry's
            // Item cleared. The key is parsed as a table index, so a non-numeric key throws
            // and ends the load. After a removal the index steps back so the next entry, shifted
            // into this slot, is still checked.
            for (int historyIndex = 0; historyIndex < Monster.SpawnHistory.ItemCount(); historyIndex++)
            {
                string key = (string)Monster.SpawnHistory.GetItem(historyIndex);
                if (!Monster.IsRegistered(key))
                {
                    Monster.MonsterTable[int.Parse(key)].Item = null;
                    Monster.SpawnHistory.RemoveAt(historyIndex);
                    historyIndex--;
                }
            }

            // If the player's OwnedMonster exists but Level.FindMonster finds no object with its
            // Uid, it is refreshed and placed 40 above the player's position, then added back to
            // Level.MonsterList.
            if (Player.GetLocal().OwnedMonster != null && Level.FindMonster(Player.GetLocal().OwnedMonster.Uid) == null)
            {
                Player.GetLocal().OwnedMonster.ApplyMonsterData();
                Player.GetLocal().OwnedMonster.PosX = Player.GetLocal().PosX;
                Player.GetLocal().OwnedMonster.PosY = Player.GetLocal().PosY - 40;
                Level.MonsterList.Add(Player.GetLocal().OwnedMonster);
            }

            count = frame.GetHeaderPair().ReadSByteOrThrow();

            GameState.DebugMark("SA75x6", 2);
            count = frame.GetHeaderPair().ReadSByteOrThrow();
            MathTables.LogStatus("NPC size= " + count);
            // All five NPC fields are read before any filtering, so skipped NPCs still use up
            // their share of the frame.
            for (int npcIndex = 0; npcIndex < count; npcIndex++)
            {
                sbyte npcStatus = frame.GetHeaderPair().ReadSByteOrThrow();
                short npcX = frame.GetHeaderPair().ReadInt16BigEndian();
                short npcY = frame.GetHeaderPair().ReadInt16BigEndian();
                sbyte npcTemplate = frame.GetHeaderPair().ReadSByteOrThrow();
                short npcAvatar = frame.GetHeaderPair().ReadInt16BigEndian();
                // Template 6 is never shown. Templates 7 to 9 need the tutorial Stage above 7, or
                // equal to 7 with Step above 1, so 7 with 1 hides them. Template 16 needs a Stage
                // of at least 6.
                if (npcTemplate != 6)
                {
                    if (Player.GetLocal().Tutorial.Stage >= 7 && (Player.GetLocal().Tutorial.Stage != 7 || Player.GetLocal().Tutorial.Step > 1) || npcTemplate != 7 && npcTemplate != 8 && npcTemplate != 9)
                    {
                        if (Player.GetLocal().Tutorial.Stage >= 6 || npcTemplate != 16)
                        {
                            // Template 4 becomes an AnimatedActor stored on
                            // Level.GetInstance().PHMLEANBALC and reported to GameClient3 before
                            // it is listed. Other templates become AnimatedSprites drawn 3 below
                            // the received Y.
                            if (npcTemplate == 4)
                            {
                                Level.GetInstance().PHMLEANBALC = new AnimatedActor(npcIndex, npcStatus, npcX, npcY, npcTemplate, npcAvatar);
                                GameClient3.GetInstance().PHMLEANBALC(2);
                                Level.NpcList.Add(Level.GetInstance().PHMLEANBALC);
                            }
                            else
                            {
                                AnimatedSprite npc = new AnimatedSprite(npcIndex, npcStatus, npcX, npcY + 3, npcTemplate, npcAvatar);
                                Level.NpcList.Add(npc);
                            }
                        }
                    }
                }
            }

            GameState.DebugMark("SA75x7", 2);
            count = frame.GetHeaderPair().ReadSByteOrThrow();
            // logText builds the comma-separated template ids that are written to the failure log
            // after the loop.
            string logText = string.Empty;
            MathTables.LogStatus("item size = " + count);
            logText = logText + "item: " + count;
            for (int itemIndex = 0; itemIndex < count; itemIndex++)
            {
                short itemMapId = frame.GetHeaderPair().ReadInt16BigEndian();
                short itemTemplateId = frame.GetHeaderPair().ReadInt16BigEndian();
                int itemX = frame.GetHeaderPair().ReadInt16BigEndian();
                int itemY = frame.GetHeaderPair().ReadInt16BigEndian();
                int itemOwnerId = frame.GetHeaderPair().ReadInt32BigEndian();
                short itemExtra = 0;
                // An owner id of -2 means one more short follows. For any other owner, itemExtra
                // stays 0 and no extra field is read.
                if (itemOwnerId == -2)
                {
                    itemExtra = frame.GetHeaderPair().ReadInt16BigEndian();
                }

                MapItemSprite mapItem = new MapItemSprite(itemOwnerId, itemMapId, itemTemplateId, itemX, itemY, itemExtra);
                bool alreadyListed = false;
                // Duplicates are matched by ItemId. When a match exists, the listed item stays and
                // the newly built one is dropped.
                for (int listIndex = 0; listIndex < Level.MapItemList.ItemCount(); listIndex++)
                {
                    if (((MapItemSprite)Level.MapItemList.GetItem(listIndex)).ItemId == mapItem.ItemId)
                    {
                        alreadyListed = true;
                        break;
                    }
                }

                if (!alreadyListed)
                {
                    Level.MapItemList.Add(mapItem);
                }

                logText = logText + itemTemplateId + ",";
            }

            MathTables.LogFailure("sl item on map " + logText + "\n");
            // Object effects are cleared here whichever branch runs below. In the skip branch the
            // list stays empty for this map.
            TileMapRenderer.ActiveEffects.Clear();

            if (UiPainter.Scale == 1)
            {
                Creature.StopTimer();
            }

            // PrimaryList is emptied so that after the object loop it holds only image keys used
            // by this map, which drives the cache eviction below.
            Creature.PrimaryList.Clear();

            // Objects and name pairs are applied when IsLowGraphics is false. When it is true, they
            // are applied only if IsExcludedKey() holds or CurrentKey is 45, 46, 47 or 48. Otherwise
            // the else branch reads and discards the same fields.
            if (!GameState.IsLowGraphics || GameState.IsLowGraphics && (TileMapRenderer.IsExcludedKey() || TileMapRenderer.CurrentKey == 45 || TileMapRenderer.CurrentKey == 46 || TileMapRenderer.CurrentKey == 47 || TileMapRenderer.CurrentKey == 48))
            {
                short objectCount = frame.GetHeaderPair().ReadInt16BigEndian();
                logText = "item high graphic: ";
                for (int objectIndex = 0; objectIndex < objectCount; objectIndex++)
                {
                    short objectId = frame.GetHeaderPair().ReadInt16BigEndian();
                    short tileX = frame.GetHeaderPair().ReadInt16BigEndian();
                    short tileY = frame.GetHeaderPair().ReadInt16BigEndian();
                    // An id that FindObjectById does not know still consumes its three shorts but
                    // produces no object.
                    if (TileMapRenderer.FindObjectById(objectId) != null)
                    {
                        Creature template = TileMapRenderer.FindObjectById(objectId);
                        Creature creature = new Creature();
                        creature.ExtraCounter = objectId;
                        creature.ObjectId = template.ObjectId;
                        creature.OffsetX = template.OffsetX;
                        creature.OffsetY = template.OffsetY;
                        // Tile coordinates become pixels. With a TileSize of 24, tile 5 gives 120.
                        creature.PosX = tileX * TileMapRenderer.TileSize;
                        creature.PosY = tileY * TileMapRenderer.TileSize;
                        creature.Variant = template.Variant;
                        // For restricted events, odd object indexes go to layer 2 and even ones to
                        // layer 0, and CurrentKey 45 forces layer 0 for all of them.
                        if (TileMapRenderer.IsRestrictedEvent(creature.ExtraCounter))
                        {
                            creature.Layer = objectIndex % 2 != 0 ? 2 : 0;
                            if (TileMapRenderer.CurrentKey == 45)
                            {
                                creature.Layer = 0;
                            }
                        }

                        PixelImage image = null;
                        // An image is loaded only when the cache has no entry under the ObjectId
                        // string. Only these newly cached keys are added to SecondaryList below.
                        if (!Creature.Cache.ContainsKey(creature.ObjectId + string.Empty))
                        {
                            if (UiPainter.Scale == 1)
                            {
                                image = GameState.LoadImage("/mapBackGround/" + creature.ObjectId + ".png");
                                if (image == null)
                                {
                                    image = PixelImage.CreateImageFromPixels(new int[1], 1, 1, true);
                                    GameClient3.GetInstance().RequestMapObjectImage(creature.ObjectId);
                                }

                                Creature.Cache.Put(creature.ObjectId + string.Empty, image);
                            }
                            else
                            {
                                bool reload = false;
                                // At other scales, stored bytes under the scale, "bgItem" and the
                                // id are tried first. When KeyBytes is present, the stored length
                                // modulo 127 must equal KeyBytes[ObjectId]. For example, 1000
                                // bytes give 111, so any other entry forces a reload.
                                sbyte[] data = SaveStorage.LoadBytesPlain(UiPainter.Scale + "bgItem" + creature.ObjectId);
                                if (data != null)
                                {
                                    if (Creature.KeyBytes != null)
                                    {
                                        MathTables.LogStatus("Small  last= " + data.Length % 127 + "new Version= " + Creature.KeyBytes[creature.ObjectId]);
                                        if (data.Length % 127 != (int)Creature.KeyBytes[creature.ObjectId])
                                        {
                                            reload = true;
                                        }
                                    }

                                    if (!reload)
                                    {
                                        image = PixelImage.CreateImageFromSignedSpan(data, 0, data.Length);
                                        if (image != null)
                                        {
                                            Creature.Cache.Put(creature.ObjectId + string.Empty, image);
                                        }
                                        else
                                        {
                                            reload = true;
                                        }
                                    }
                                }
                                else
                                {
                                    reload = true;
                                }

                                if (reload)
                                {
                                    image = GameState.LoadImage("/mapBackGround/" + creature.ObjectId + ".png");
                                    if (image == null)
                                    {
                                        image = PixelImage.CreateImageFromPixels(new int[1], 1, 1, true);
                                        GameClient3.GetInstance().RequestMapObjectImage(creature.ObjectId);
                                    }

                                    Creature.Cache.Put(creature.ObjectId + string.Empty, image);
                                }
                            }

                            Creature.SecondaryList.Add(creature.ObjectId + string.Empty);
                        }

                        // PrimaryList gets each key once per map, however many objects share the
                        // image.
                        if (!Creature.ContainsPrimaryEntry(creature.ObjectId + string.Empty))
                        {
                            Creature.PrimaryList.Add(creature.ObjectId + string.Empty);
                        }

                        creature.LoadBlendLayer();
                        TileMapRenderer.ActiveEffects.Add(creature);
                    }

                    logText = logText + objectId + ",";
                }

                MathTables.LogFailure("item High Graphics: " + logText);
                // Cached keys this map doesn't use are evicted along with their "blend1" and
                // "blend3" entries and removed from SecondaryList. After each removal the index
                // steps back so the shifted entry is not skipped.
                for (int cacheIndex = 0; cacheIndex < Creature.SecondaryList.ItemCount(); cacheIndex++)
                {
                    string cacheKey = (string)Creature.SecondaryList.GetItem(cacheIndex);
                    if (!Creature.ContainsPrimaryEntry(cacheKey))
                    {
                        Creature.Cache.RemoveKey(cacheKey);

                        if (Creature.Cache.ContainsKey(cacheKey + "blend" + 1))
                        {
                            Creature.Cache.RemoveKey(cacheKey + "blend" + 1);
                        }

                        if (Creature.Cache.ContainsKey(cacheKey + "blend" + 3))
                        {
                            Creature.Cache.RemoveKey(cacheKey + "blend" + 3);
                        }

                        Creature.SecondaryList.RemoveAt(cacheIndex);
                        cacheIndex--;
                    }
                }

                // Sprite mode, depth, entities and sprite instances are reset before the map's
                // name pairs are applied.
                Sprite.AutoMode = false;
                Sprite.BgDepth = 0;
                EntityDispatcher.Entities.Clear();
                Sprite.Instances.Clear();

                // NameRegistry is cleared before RegisterMapName receives each name and value pair, so
                // the pending check below sees only this map's names.
                AnimationPlayer.NameRegistry.Clear();
                short nameCount = frame.GetHeaderPair().ReadInt16BigEndian();
                for (int nameIndex = 0; nameIndex < nameCount; nameIndex++)
                {
                    string name = frame.GetHeaderPair().ReadStringBlockPlain();
                    string value = frame.GetHeaderPair().ReadStringBlockPlain();
                    RegisterMapName(name, value);
                }

                // Pending animation objects whose key was not registered are removed through
                // RemoveObjectByCode with the key parsed as an int. The index steps back after
                // each removal.
                for (int pendingIndex = 0; pendingIndex < AnimationPlayer.PendingObjects.ItemCount(); pendingIndex++)
                {
                    string pendingKey = (string)AnimationPlayer.PendingObjects.GetItem(pendingIndex);
                    if (!AnimationPlayer.IsNameRegistered(pendingKey))
                    {
                        AnimationPlayer.RemoveObjectByCode(int.Parse(pendingKey));
                        AnimationPlayer.PendingObjects.RemoveAt(pendingIndex);
                        pendingIndex--;
                    }
                }
            }
            else
            {
                // The skip branch reads exactly what the applied branch reads (three shorts per
                // object, then two strings per name pair), so the fields after it stay aligned.
                short skipObjectCount = frame.GetHeaderPair().ReadInt16BigEndian();
                for (int skipObjectIndex = 0; skipObjectIndex < skipObjectCount; skipObjectIndex++)
                {
                    frame.GetHeaderPair().ReadInt16BigEndian();
                    frame.GetHeaderPair().ReadInt16BigEndian();
                    frame.GetHeaderPair().ReadInt16BigEndian();
                }

                short skipNameCount;
                skipNameCount = frame.GetHeaderPair().ReadInt16BigEndian();
                for (int skipNameIndex = 0; skipNameIndex < skipNameCount; skipNameIndex++)
                {
                    frame.GetHeaderPair().ReadStringBlockPlain();
                    frame.GetHeaderPair().ReadStringBlockPlain();
                }
            }

            // TileMapRenderer.PlayerY and the scene type are the last two fields. The scene type
            // is passed straight to LoadGameScene.
            TileMapRenderer.PlayerY = frame.GetHeaderPair().ReadSByteOrThrow();
            sbyte sceneType = frame.GetHeaderPair().ReadSByteOrThrow();
            LoadGameScene(sceneType);

            Player.IsFullLayout = false;
            GameState.DebugMark("SA75x8", 2);

            // After the load, unused assets are released, the AutoAttackRunner flags are set and
            // garbage is collected before completion is logged.
            Resources.UnloadUnusedAssets();
            AutoAttackRunner.GLNAEGFJOMO = false;
            AutoAttackRunner.NHAAKOFPPKG = true;
            GC.Collect();
            MathTables.LogStatus("[ LOAD INFO MAP ]    [DONE]   in game");
        }
        catch (Exception ex)
        {
            // The stack trace and message are logged, and no load step is retried.
            MathTables.LogFailure("[error] [TAI LOADMAP INFO]" + ex.StackTrace + ex.Message);
        }
    }

    public void ReadPlayerClass(Frame frame)
    {
        try
        {
            // The class is applied only when ReadSByteOrThrow() returns 0. In that case the option
            // labels in SettingsMenu are refreshed so they show the new value. Any exception is
            // ignored without logging.
            if (frame.GetHeaderContainer().ReadSByteOrThrow() == 0)
            {
                short playerClass = frame.GetHeaderOwner().ReadInt16BigEndian();
                Player.GetLocal().CLJHACPPIFH = playerClass;
                SettingsMenu.GetInstance().RefreshOptionLabels();
            }
        }
        catch (Exception)
        {
        }
    }

    public void ReadGroupStatus(Frame frame)
    {
        try
        {
            // Only type 1 carries data: a day count and then one state per day, written to
            // DayStates from index 0.
            sbyte type = frame.GetHeaderPair().ReadSByteOrThrow();
            if (type != 0)
            {
                if (type == 1)
                {
                    sbyte dayCount = frame.GetHeaderPair().ReadSByteOrThrow();
                    for (int day = 0; day < dayCount; day++)
                    {
                        sbyte state = frame.GetHeaderPair().ReadSByteOrThrow();
                        AttendancePage.DayStates[day] = state;
                    }

                    // When BeanSession.BlankLabel has entries, its first record is enabled only if
                    // no day state is 0. For example, states 1, 1, 0 disable it.
                    if (BeanSession.BlankLabel.ItemCount() > 0)
                    {
                        if (System.Linq.Enumerable.Contains(AttendancePage.DayStates, 0))
                        {
                            ((DataRecord)BeanSession.BlankLabel.GetItem(0)).IsEnabled = false;
                        }
                        else
                        {
                            ((DataRecord)BeanSession.BlankLabel.GetItem(0)).IsEnabled = true;
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are logged to the Unity console, and day states written before the failure
            // are kept.
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// The shared handler is created on the first call and the same Instance is returned
    /// afterwards.
    /// </summary>
    public static GameMessageHandler GetInstance()
    {
        if (Instance == null)
        {
            Instance = new GameMessageHandler();
        }

        return Instance;
    }

    public void ReadEntityList(Frame frame)
    {
        sbyte entryCount = frame.GetHeaderProxy().ReadSByteOrThrow();
        // The record list is emptied before reading, so it holds only the records from this frame.
        BeanSession.BlankLabel.Clear();

        for (int i = 0; i < entryCount; ++i)
        {
            DataRecord record = new DataRecord();
            // Each record reads its Level and then its Label, in that order.
            record.Level = frame.GetHeaderAccess().ReadInt16BigEndian();
            record.Label = frame.GetHeaderAlias().ReadStringBlockPlain();
            BeanSession.BlankLabel.Add(record);
        }
    }

    public void ReadEmptyPacket(Frame frame)
    {
        try
        {
            // A single value is read and ignored. A read failure is logged to the Unity console.
            frame.GetHeaderPair().ReadSByteOrThrow();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
}

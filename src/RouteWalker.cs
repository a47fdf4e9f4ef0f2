/// <summary>
/// Plays a looped sprite animation at a map position. The static spawners each build a walker from
/// an entry of Level.LoopedAnimations, set its position and loop count, and hand it to one of the
/// Listeners methods. OnReset advances frameIndex on every call and removes the walker through
/// Listeners.Remove when its loops run out, when its endTime passes, or when a followed player
/// fails the level check. OnDraw first copies a followed player's or monster's position into
/// posX/posY, then draws the current tile. Both methods index route.Tiles with frameIndex, so
/// frameIndex is kept below the tile count.
/// </summary>
public class RouteWalker : SceneBase {
    public LevelData route;
    private int frameIndex;
    private int offsetX;
    private int offsetY;
    private int posX;
    private int posY;
    private Player followedPlayer;
    private Monster followedMonster;
    /// <summary>
    /// Full passes through route.Tiles still to play, truncated from the spawner's int by the short
    /// cast. With loops 1, the walker is removed at the end of the first pass. With 0 or a negative
    /// value it also plays once, because the decrement only makes the count more negative.
    /// </summary>
    private short loopsLeft;
    /// <summary>
    /// When nonzero, frames cycle without counting loops, and the walker stays until the current
    /// millisecond time is past this value.
    /// </summary>
    private long endTime;
    /// <summary>
    /// Passed unchanged to SpriteCache.DrawSlot as the draw transform.
    /// </summary>
    private int transform;
    public static void SpawnForward(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        // Forward spawners use routeId as the index directly, while backward ones subtract one.
        // For example, routeId 5 selects entry 5 here and entry 4 in a backward spawner.
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        // Spawners differ only in the index shift and in which Listeners method receives the
        // walker, which is fully set up before the hand-off.
        Listeners.Add(walker);
    }
    public static void SpawnBackward(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardLate(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnBackwardDelayed(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnBackwardQueued(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardPooled(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardScaled(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardWaited(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public override void OnReset() {
        if (endTime!=0) {
            frameIndex++;
            // Wrapping to 0 keeps frameIndex a valid index for OnDraw, and no loop is counted in
            // this mode.
            if (frameIndex>=route.Tiles.Length) {
                frameIndex=0;
            }
            if (GameHelper.CurrentUnixMillis()-endTime>0) {
                Listeners.Remove(this);
            }
        } else {
            frameIndex++;
            if (frameIndex>=route.Tiles.Length) {
                // With 3 tiles and loops 2, frames 0, 1 and 2 play. frameIndex then hits 3, so
                // loopsLeft becomes 1 and frameIndex resets. After the second pass loopsLeft
                // reaches 0 and the walker is removed.
                loopsLeft--;
                if (loopsLeft<=0) {
                    Listeners.Remove(this);
                } else {
                    frameIndex=0;
                }
            }
        }
        // This runs only when GameState.FrameCount is a multiple of 11. It skips the player
        // returned by Player.GetLocal(), and removes the walker when
        // the followed player is no longer in Level.PlayerList.
        if (GameState.FrameCount%11==0&&followedPlayer!=null&&followedPlayer!=Player.GetLocal()&&!Level.PlayerList.HasItem(followedPlayer)) {
            Listeners.Remove(this);
        }
    }
    public static void SpawnBackwardTimed(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardScaledLate(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnBackwardBurst(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardLinked(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnForwardBurst(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-0];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnBackwardWaited(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public static void SpawnBackwardScaled(int routeId, int x, int y, int loops) {
        RouteWalker walker = new RouteWalker();
        walker.route=Level.LoopedAnimations[routeId-1];
        walker.posX=x;
        walker.posY=y;
        walker.loopsLeft=(short)loops;
        Listeners.Add(walker);
    }
    public RouteWalker() {
    }
    public override void OnDraw(UiPainter painter) {
        // Level.WalkerDrawCount is bumped only when CurrentId is 1, and the walker draws only while
        // that counter is below 8.
        if (UiPainter.CurrentId == 1) {
            Level.WalkerDrawCount++;
        }
        if (Level.WalkerDrawCount<8) {
            if (followedPlayer!=null) {
                posX=followedPlayer.PosX;
                posY=followedPlayer.PosY+GameState.PaintOffsetY;
            }
            // The monster is checked after the player, so if both are set, the monster's position
            // wins.
            if (followedMonster!=null) {
                posX=followedMonster.PosX;
                posY=followedMonster.PosY+GameState.PaintOffsetY;
            }
            // The final position sums the base position, the walker offset and the tile's own
            // offset. For example, posX 100, offsetX 2 and a tile JICKNJAEIBP of -5 give drawX 97.
            int drawX = posX + offsetX + route.Tiles[frameIndex].First;
            int drawY = posY + offsetY + route.Tiles[frameIndex].Second;
            // Top-left anchoring makes drawX/drawY the sprite's top-left corner.
            SpriteCache.DrawSlot(painter, route.Tiles[frameIndex].Third, drawX, drawY, transform, UiPainter.AnchorTop | UiPainter.AnchorLeft);
        }
    }
}

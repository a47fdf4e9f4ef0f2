public partial class MovementController
{
    /// <summary>
    /// Sets the target to the coordinates of the object from Level.FindNearestNode and marks it as set;
    /// when that object is null, the target fields are left as they were.
    /// </summary>
    public static void SetTargetToNearest()
    {
        // IsVisible is cleared here even when no target is found afterwards.
        if (GameState.Client.IsActive)
        {
            IsVisible = false;
        }
        if (Level.FindNearestNode() != null)
        {
            TargetX = (int)(Level.FindNearestNode().PosX);
            TargetY = (int)(Level.FindNearestNode().PosY);
            MoveMode = 0;
            HasTarget = true;
            Mode = GameState.PointerInputEnabled ? 1 : 0;
        }
    }

    /// <summary>
    /// Returns true only when Tutorial is non-null and its Stage and Step both
    /// match the arguments.
    /// </summary>
    public static bool IsAt(int primary, int secondary)
    {
        if (Player.GetLocal().Tutorial != null)
        {
            if (Player.GetLocal().Tutorial.Stage == primary && Player.GetLocal().Tutorial.Step == secondary)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Scans the items in index order and uses the first one owned by the player with HLKABMNLEJF
    /// 73; if none matches, it returns false and leaves the target unchanged.
    /// </summary>
    public static bool TryFindTargetTile()
    {
        if (GameState.Client.IsActive)
        {
            IsVisible = false;
        }
        for (int index = 0; index < Level.MapItemList.ItemCount(); index++)
        {
            MapItemSprite sprite = (MapItemSprite)(Level.MapItemList.GetItem(index));
            if (sprite.OwnerId == Player.GetLocal().CharacterId)
            {
                if (sprite.Template.Tier == 73)
                {
                    Mode = 1;
                    TargetX = (int)(sprite.TileX);
                    // Y is offset by 5, so an item at tile (10, 20) gives the target (10, 25).
                    TargetY = (int)(sprite.TileY + 5);
                    HasTarget = true;
                    return true;
                }
            }
        }
        return false;
    }
}

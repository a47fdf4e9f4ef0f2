/*
 * Keeps every sprite in one static list shared by all callers. Sprites are appended, found by the
 * first matching SpriteId and removed through that lookup. Each frame TickAllEntitiesLinked steps
 * every sprite; the layer methods then scan the whole list and draw only sprites whose Layer
 * matches, in the order they were added. The backdrop pass selects the negated layer instead.
 */
using UnityEngine;
public class EntityDispatcher
{
    public static void AddEntity(AnimationPlayer entity)
    {
        Entities.AppendEntry(entity);
    }
    // Further names callers use for AddEntity.
    public static void InsertEntityFront(AnimationPlayer entity) => AddEntity(entity);
    public static void InsertEntityAtStart(AnimationPlayer entity) => AddEntity(entity);
    public static void QueueEntity(AnimationPlayer entity) => AddEntity(entity);
    public static void QueueEntityAtEnd(AnimationPlayer entity) => AddEntity(entity);
    public static void QueueEntityBack(AnimationPlayer entity) => AddEntity(entity);
    public static void QueueEntityMain(AnimationPlayer entity) => AddEntity(entity);
    /// <summary>
    /// Draws every sprite on layer -layer at the same x, y; for example, passing 2 selects sprites
    /// whose Layer is -2.
    /// </summary>
    public static void ApplyToOpposingEntities(UiPainter painter, int x, int y, int layer)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            if (((AnimationPlayer)Entities.PeekItem(i)).Layer == -layer)
            {
                ((AnimationPlayer)Entities.PeekItem(i)).DrawBackdrop(painter, x, y);
            }
        }
    }
    public static void UpdateKindOneEntities(UiPainter painter)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            if (((AnimationPlayer)Entities.PeekItem(i)).Layer == 1)
            {
                ((AnimationPlayer)Entities.PeekItem(i)).DrawLayer(painter);
            }
        }
    }
    /// <summary>
    /// Same append as AddEntity; both put the sprite at the end of the list.
    /// </summary>
    public static void AddEntityToBatch(AnimationPlayer entity)
    {
        Entities.AppendEntry(entity);
    }
    public static void UpdateKindThreeEntities(UiPainter painter)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            if (((AnimationPlayer)Entities.PeekItem(i)).Layer == 3)
            {
                ((AnimationPlayer)Entities.PeekItem(i)).DrawLayer(painter);
            }
        }
    }
    public static void UpdateKindTwoEntitiesInOrder(UiPainter painter)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            if (((AnimationPlayer)Entities.PeekItem(i)).Layer == 2)
            {
                ((AnimationPlayer)Entities.PeekItem(i)).DrawLayer(painter);
            }
        }
    }
    /// <summary>
    /// Each entry is cast to AnimationPlayer when read.
    /// </summary>
    public static ObjectList Entities = new ObjectList();
    /// <summary>
    /// Steps every sprite, whatever its layer.
    /// </summary>
    public static void TickAllEntitiesLinked()
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            ((AnimationPlayer)Entities.PeekItem(i)).StepAnimationGrounded();
        }
    }
    public static void UpdateKindFourEntities(UiPainter painter)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            if (((AnimationPlayer)Entities.PeekItem(i)).Layer == 4)
            {
                ((AnimationPlayer)Entities.PeekItem(i)).DrawLayer(painter);
            }
        }
    }
    /// <summary>
    /// Removes only the first sprite with this id; an unknown id leaves the list unchanged.
    /// </summary>
    public static void RemoveEntityFromCache(int id)
    {
        if (FindEntityInSet(id) != null)
        {
            Entities.StrikeItem(FindEntityInSet(id));
        }
    }
    /// <summary>
    /// Linear scan returning the first match, or null; with duplicate ids the later sprites are
    /// never returned.
    /// </summary>
    public static AnimationPlayer FindEntityInSet(int id)
    {
        for (int i = 0; i < Entities.ItemCount(); i++)
        {
            AnimationPlayer entity = (AnimationPlayer)Entities.PeekItem(i);
            if (entity.SpriteId == id)
            {
                return entity;
            }
        }
        return null;
    }
    public EntityDispatcher()
    {
    }
}

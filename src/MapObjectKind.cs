/*
 * The kind of map object an ItemRecord3 of a route graph stands for. Nothing reads it.
 */
public class MapObjectKind
{
}

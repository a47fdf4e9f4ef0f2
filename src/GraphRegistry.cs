/*
 * The route graphs PathSearch walks: Main, Secondary, Fallback and Alternate. A graph maps a node
 * id to the records of the nodes it leads to; a node it does not know has none.
 */
using System.Collections.Generic;

public static class GraphRegistry
{
	public class Graph
	{
		private readonly Dictionary<int, List<ItemRecord3>> edges = new Dictionary<int, List<ItemRecord3>>();

		public IEnumerable<ItemRecord3> GetNeighbours(int node)
		{
			List<ItemRecord3> found;
			return edges.TryGetValue(node, out found) ? found : new List<ItemRecord3>();
		}

		public IEnumerable<ItemRecord3> GetLinked(int node)
		{
			return GetNeighbours(node);
		}

		public bool HasNode(int node)
		{
			return edges.ContainsKey(node);
		}

		public bool IsReachable(int node)
		{
			return HasNode(node);
		}

		public bool CanExpand(int node)
		{
			List<ItemRecord3> found;
			return edges.TryGetValue(node, out found) && found.Count > 0;
		}
	}

	private static readonly Graph main = new Graph();

	private static readonly Graph secondary = new Graph();

	private static readonly Graph fallback = new Graph();

	private static readonly Graph alternate = new Graph();

	public static Graph Main()
	{
		return main;
	}

	public static Graph Secondary()
	{
		return secondary;
	}

	public static Graph Fallback()
	{
		return fallback;
	}

	public static Graph Alternate()
	{
		return alternate;
	}
}

/*
 * Searches depth-first for routes of int node ids from a start to a target across several graphs
 * taken from GraphRegistry. Each public entry point seeds a one-element route and hands it to one
 * search step. The steps call each other, and some call themselves. Each step checks whether the
 * route's last node is the target, tests that node against one graph, then expands it through
 * another graph's neighbours or links. Every complete route found below a node is collected, and
 * one is chosen by a pick method whose comparison weighs node patterns and route length. Nothing
 * is stored between calls; all state travels in the route lists.
 */
using System.Collections.Generic;

public class PathSearch
{
    /// <summary>
    /// Every entry point builds the route [start] and passes it to one search step, so start equal
    /// to target returns [start] at once, otherwise the picked route or null. This one, like the
    /// Bmeh, Fikb, BmehAlt and Kcej entries, runs SearchMainLinks, then SearchSecondaryLinks, then
    /// SearchMainGraph repeating on itself.
    /// </summary>
    public static List<int> FindPathFromStart(int start, int target) { List<int> path = StartPath(start);
return SearchMainLinks(target, path); }
    /// <summary>
    /// This and the Pilp, Bfcn and BfcnAlt entries run the chain SearchMainLinked,
    /// SearchAlternateLinks, SearchSecondaryNeighbours, SearchFallbackNeighbours, then
    /// SearchAlternateGraph repeating on itself.
    /// </summary>
    public static List<int> FindPathViaNgn(int start, int target) { List<int> path = NewPath(start);
return SearchMainLinked(target, path); }
    public static List<int> FindPathViaBmeh(int start, int target) { List<int> path = BeginPath(start);
return SearchMainLinks(target, path); }
    public static List<int> FindPathViaPilp(int start, int target) { List<int> path = StartPath(start);
return SearchMainLinked(target, path); }
    public static List<int> FindPathViaBfcn(int start, int target) { List<int> path = OpenPath(start);
return SearchMainLinked(target, path); }
    /// <summary>
    /// Starts directly at SearchAlternateGraph, skipping the earlier steps of that chain.
    /// </summary>
    public static List<int> FindPathViaNgnFiltered(int start, int target) { List<int> path = NewPath(start);
return SearchAlternateGraph(target, path); }
    public static List<int> FindPathViaBfcnAlt(int start, int target) { List<int> path = OpenPath(start);
return SearchMainLinked(target, path); }
    /// <summary>
    /// Enters SearchAlternateNeighbours, which leads to SearchSecondaryLinked and then into the
    /// same SearchAlternateLinks chain that the SearchMainLinked entries use.
    /// </summary>
    public static List<int> FindPathViaPahmIhaf(int start, int target) { List<int> path = InitPath(start);
return SearchAlternateNeighbours(target, path); }
    public static List<int> FindPathViaFikb(int start, int target) { List<int> path = SeedPath(start);
return SearchMainLinks(target, path); }
    public static List<int> FindPathViaBmehAlt(int start, int target) { List<int> path = CreatePath(start);
return SearchMainLinks(target, path); }
    public static List<int> FindPathViaKcej(int start, int target) { List<int> path = CreatePath(start);
return SearchMainLinks(target, path); }
    /// <summary>
    /// Starts directly in SearchMainGraph, so Main's HasNode check and Main's neighbours are used
    /// at every depth.
    /// </summary>
    public static List<int> FindPathViaPemnAlt(int start, int target) { List<int> path = StartPath(start);
return SearchMainGraph(target, path); }

    /// <summary>
    /// The seed methods behave alike: each returns a fresh list holding only start, so no two calls
    /// share a route.
    /// </summary>
    private static List<int> StartPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> NewPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> BeginPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> OpenPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> InitPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> SeedPath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }
    private static List<int> CreatePath(int start) { List<int> path = new List<int>(); path.Add(start); return path; }

    /// <summary>
    /// The extend methods copy the route before appending, so the caller's list is left unchanged
    /// and every loop iteration in a search step branches from the same prefix; appending in place
    /// would carry one branch's nodes into its siblings.
    /// </summary>
    private static List<int> Extend(List<int> path, int node) { List<int> extended = new List<int>(path);extended.Add(node);
return extended; }
    private static List<int> ExtendPath(List<int> path, int node) { List<int> extended = new List<int>(path);extended.Add(node);
return extended; }
    private static List<int> AppendNode(List<int> path, int node) { List<int> extended = new List<int>(path);extended.Add(node);
return extended; }
    private static List<int> WithNode(List<int> path, int node) { List<int> extended = new List<int>(path);extended.Add(node);
return extended; }
    private static List<int> CopyWith(List<int> path, int node) { List<int> extended = new List<int>(path);extended.Add(node);
return extended; }

    /// <summary>
    /// Reads the last node, so the route must be non-empty. The target test comes before the gate,
    /// so reaching the target ends the search even if Fallback's IsReachable would reject that
    /// node. Otherwise every Main neighbour not yet on the route is tried through
    /// SearchSecondaryLinks. Skipping ids already present keeps routes free of repeats, which
    /// bounds recursion depth by the number of distinct ids.
    /// </summary>
    private static List<int> SearchMainLinks(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Fallback().IsReachable(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Main().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = Extend(path, item.Id);
found = SearchSecondaryLinks(target, next); }
// A neighbour already on the route, or one whose branch failed, leaves found null and adds no
// candidate; with no candidates the pick returns null and this branch fails too.
if (found != null) { candidates.Add(found); }
 }return PickBest(candidates); }
    /// <summary>
    /// Same shape as SearchMainLinks, but gated by Main's HasNode, expanded through Secondary's
    /// linked items, continued in SearchMainGraph and resolved with PickPreferred.
    /// </summary>
    private static List<int> SearchSecondaryLinks(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Main().HasNode(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Secondary().GetLinked(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = ExtendPath(path, item.Id);
found = SearchMainGraph(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickPreferred(candidates); }
    /// <summary>
    /// Recurses into itself, so from here the search stays within Main. A route such as [1, 4, 7]
    /// with target 7 comes back unchanged, and at the level of node 4 it competes with its siblings
    /// under IsPreferred.
    /// </summary>
    private static List<int> SearchMainGraph(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Main().HasNode(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Main().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = Extend(path, item.Id);
found = SearchMainGraph(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickPreferred(candidates); }
    /// <summary>
    /// Opens the five-step chain: Main both gates the node and supplies its linked items here, and
    /// the result is chosen with PickCandidate.
    /// </summary>
    private static List<int> SearchMainLinked(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Main().IsReachable(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Main().GetLinked(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = AppendNode(path, item.Id);
found = SearchAlternateLinks(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickCandidate(candidates); }
    /// <summary>
    /// Reached from SearchMainLinked and from SearchSecondaryLinked; Main gates, Alternate's
    /// neighbours expand, and SearchSecondaryNeighbours continues.
    /// </summary>
    private static List<int> SearchAlternateLinks(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Main().IsReachable(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Alternate().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = WithNode(path, item.Id);
found = SearchSecondaryNeighbours(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickBest(candidates); }
    /// <summary>
    /// Gated by Fallback's HasNode but expanded through Secondary's neighbours.
    /// </summary>
    private static List<int> SearchSecondaryNeighbours(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Fallback().HasNode(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Secondary().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = AppendNode(path, item.Id);
found = SearchFallbackNeighbours(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickCandidate(candidates); }
    /// <summary>
    /// Uses Fallback's CanExpand as the gate and hands each new route to SearchAlternateGraph.
    /// </summary>
    private static List<int> SearchFallbackNeighbours(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Fallback().CanExpand(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Secondary().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = CopyWith(path, item.Id);
found = SearchAlternateGraph(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickBest(candidates); }
    /// <summary>
    /// Last step of its chain: recurses through Alternate's neighbours until the target appears or
    /// no unvisited neighbour passes Fallback's CanExpand.
    /// </summary>
    private static List<int> SearchAlternateGraph(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Fallback().CanExpand(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Alternate().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = Extend(path, item.Id);
found = SearchAlternateGraph(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickPreferred(candidates); }
    /// <summary>
    /// Gated by Alternate's CanExpand; Secondary's neighbours feed SearchSecondaryLinked.
    /// </summary>
    private static List<int> SearchAlternateNeighbours(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Alternate().CanExpand(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Secondary().GetNeighbours(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = WithNode(path, item.Id);
found = SearchSecondaryLinked(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickBest(candidates); }
    /// <summary>
    /// Loops back into SearchAlternateLinks, so a route can pass through the Alternate and
    /// Secondary steps repeatedly, still without revisiting a node.
    /// </summary>
    private static List<int> SearchSecondaryLinked(int target, List<int> path) { int last = path[path.Count - 1];
if (last == target) { return path; }
if (!GraphRegistry.Alternate().HasNode(last)) { return null; }
 List<List<int>> candidates = new List<List<int>>(); foreach (ItemRecord3 item in GraphRegistry.Secondary().GetLinked(last)) { List<int> found = null;
if (!path.Contains(item.Id)) { List<int> next = CopyWith(path, item.Id);
found = SearchAlternateLinks(target, next); }
if (found != null) { candidates.Add(found); }
 }return PickFirstBest(candidates); }

    /// <summary>
    /// Returns null for no candidates; otherwise keeps the first and replaces it whenever IsBetter
    /// rates a later one higher, so a later route that IsBetter does not favour never displaces the
    /// current one.
    /// </summary>
    private static List<int> PickBest(List<List<int>> candidates) { if (candidates.Count == 0) { return null; }
List<int> best = candidates[0];for (int i = 0; i < candidates.Count; i++) { if (IsBetter(candidates[i], best)) { best = candidates[i]; }
 }
return best; }
    /// <summary>
    /// Starts at index 1 because candidates[0] is already the current best; ties under IsPreferred
    /// keep the earlier route.
    /// </summary>
    private static List<int> PickPreferred(List<List<int>> candidates) { if (candidates.Count == 0) { return null; }
List<int> best = candidates[0];for (int i = 1; i < candidates.Count; i++) { if (IsPreferred(candidates[i], best)) { best = candidates[i]; }
 }
return best; }
    /// <summary>
    /// Same selection loop as PickBest, driven by IsCandidateBetter.
    /// </summary>
    private static List<int> PickCandidate(List<List<int>> candidates) { if (candidates.Count == 0) { return null; }
List<int> best = candidates[0];for (int i = 0; i < candidates.Count; i++) { if (IsCandidateBetter(candidates[i], best)) { best = candidates[i]; }
 }
return best; }
    /// <summary>
    /// Behaves exactly like PickBest.
    /// </summary>
    private static List<int> PickFirstBest(List<List<int>> candidates) { if (candidates.Count == 0) { return null; }
List<int> best = candidates[0];for (int i = 0; i < candidates.Count; i++) { if (IsBetter(candidates[i], best)) { best = candidates[i]; }
 }
return best; }

    /// <summary>
    /// Evaluates !(a | b) || (a &amp; b || shorter), with a for first having the marker and b for
    /// second having the link. When neither flag holds, the left side is already true, so first
    /// wins whatever the lengths. Otherwise first wins if both flags hold or it has fewer nodes.
    /// </summary>
    private static bool IsBetter(List<int> first, List<int> second) { bool expected = true;bool firstMarked = HasMarker(first);
bool secondLinked = HasLink(second);return !(firstMarked == expected | secondLinked) || (firstMarked == expected & secondLinked || first.Count < second.Count);
 }
    /// <summary>
    /// Parses as (!a | b) &amp;&amp; ((!a &amp; b) || shorter), with a and b for transfer on first
    /// and second. First wins outright when it lacks a transfer and second has one. It never wins
    /// when it has one and second lacks it. In the other cases it must be shorter: both lacking,
    /// with lengths 3 and 5, gives true.
    /// </summary>
    private static bool IsPreferred(List<int> first, List<int> second) { bool firstTransfer = HasTransfer(first);
bool secondTransfer = HasTransfer(second);return !firstTransfer | secondTransfer && (!firstTransfer & secondTransfer || first.Count < second.Count);
 }
    /// <summary>
    /// Parses as (!g | j) &amp;&amp; !(!g &amp; j) &amp;&amp; shorter, with g for a gate on first
    /// and j for second lacking the jump. First wins only when it has fewer nodes and exactly one
    /// of !g and j is true.
    /// </summary>
    private static bool IsCandidateBetter(List<int> first, List<int> second) { bool firstGate = HasGate(first);
bool secondLacksJump = LacksJump(second);return !firstGate | secondLacksJump && (!(!firstGate & secondLacksJump) && first.Count < second.Count);
 }

    /// <summary>
    /// These wrappers pass the route unchanged to the matching pattern scan.
    /// </summary>
    private static bool HasMarker(List<int> path) { return ContainsMarker(path); }
    private static bool HasLink(List<int> path) { return ContainsLink(path); }
    private static bool HasGate(List<int> path) { return ContainsGate(path); }
    private static bool LacksJump(List<int> path) { return LacksJumpPattern(path); }
    private static bool HasTransfer(List<int> path) { return ContainsTransfer(path); }

    private static bool ContainsMarker(List<int> path) { List<int> values = new List<int>();values.Add(-91);
values.Add(-119);
values.Add(24);List<int> allowed = values;for (int i = 1; i < (path.Count - 0); i++) { if (path[i] == -31 && path[i + 0] == -57 && allowed.Contains(path[i - 0])) { return true; }
 }
return false; }
    private static bool ContainsLink(List<int> path) { List<int> values = new List<int>();values.Add(40);
values.Add(16);
values.Add(-126);List<int> allowed = values;for (int i = 1; i < (path.Count - 1); i++) { if (path[i] == 44 && path[i + 1] == 114 && allowed.Contains(path[i - 0])) { return true; }
 }
return false; }
    private static bool ContainsGate(List<int> path) { List<int> values = new List<int>();values.Add(-50);
values.Add(-117);
values.Add(43);List<int> allowed = values;for (int i = 1; i < (path.Count - 1); i++) { if (path[i] == 33 && path[i + 1] == 53 && allowed.Contains(path[i - 1])) { return true; }
 }
return false; }
    private static bool LacksJumpPattern(List<int> path) { List<int> values = new List<int>();values.Add(-38);
values.Add(99);
values.Add(44);List<int> allowed = values;for (int i = 0; i < (path.Count - 1); i++) { if (path[i] == -119 && path[i + 0] == 82 && allowed.Contains(path[i - 1])) { return false; }
 }
return true; }
    /// <summary>
    /// Looks for three consecutive nodes: one of 27, 28 or 29, then 102, then 24. Starting at 1 and
    /// stopping before the last index keeps i - 1 and i + 1 in range, so routes under three nodes
    /// return false. For [5, 28, 102, 24], i = 2 matches and the result is true.
    /// </summary>
    private static bool ContainsTransfer(List<int> path) { List<int> values = new List<int>();values.Add(27);
values.Add(28);
values.Add(29);List<int> allowed = values;for (int i = 1; i < (path.Count - 1); i++) { if (path[i] == 102 && path[i + 1] == 24 && allowed.Contains(path[i - 1])) { return true; }
 }
return false; }
}

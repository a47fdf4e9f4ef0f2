/*
 * Pairs a name with a list of integer indices as one value.
 */
using System.Collections.Generic;

public struct NamedIndices
{
	public string Name;

	public List<int> Indices;

	public NamedIndices(string name, List<int> indices)
	{
		this.Name = name;
		// Keeps the caller's list itself, so struct copies share it.
		this.Indices = indices;
	}
}

/*
 * Pairs a name with an sbyte level, which is 2 when none is given.
 */
using UnityEngine;


public class NamedLevel
{
	public string Name;
	public sbyte Level;
	public NamedLevel(string name)
	{
		this.Name = name;
		this.Level = 2;
	}
	public NamedLevel(string name, sbyte level)
	{
		this.Name = name;
		this.Level = level;
	}
}

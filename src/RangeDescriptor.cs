/*
 * Public-field data record; no code checks that EndIndex follows StartIndex.
 */
using UnityEngine;
using Newtonsoft.Json;

internal class RangeDescriptor
{
	public string Label;
	public int StartIndex;
	public int EndIndex;

	public RangeDescriptor()
	{
	}
}

/*
 * Plain data holder: flags plus left, right and signed sample arrays.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SampleData
{

	public int Flags;
	public short[] LeftSamples;
	public short[] RightSamples;
	public sbyte[] SignedSamples;
}

/*
 * Holds one static array that all code shares.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using UnityEngine;
using UnityEngine.SceneManagement;


public class ItemRegistry
{
	/// <summary>
	/// Stays null until some code assigns it.
	/// </summary>
	public static ClientOptions[] Items;
}

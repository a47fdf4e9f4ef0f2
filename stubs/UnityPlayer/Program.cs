// The host example: a stand-in for the Unity player. It runs the [RuntimeInitializeOnLoadMethod]
// methods, makes the scene objects the scripts look up, adds Main, and calls the scripts' messages
// as Unity would (Start, FixedUpdate 50 times a second, Update, OnGUI with the frame's input events
// and a Repaint, OnApplicationQuit at the end). The person at the screen types lines on standard
// input:
//   click X Y     a click or tap at screen pixel X, Y (Y counted from the top)
//   key NAME      a key press, NAME a KeyCode (UpArrow, Return, A, Alpha1 ...)
//   type TEXT     the text typed, a key press a character
//   wait N        N frames pass
//   print         prints the text that the last frame drew
//   quit          ends the run
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class UnityPlayer
{
	private const BindingFlags Messages = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	private static bool quitting;

	public static int Main()
	{
		Boot();
		string line;
		while (!quitting && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			string rest = words.Length > 1 ? words[1] : string.Empty;
			switch (words[0])
			{
				case "click":
				case "tap":
					string[] xy = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Click(float.Parse(xy[0]), float.Parse(xy[1]));
					break;
				case "key":
					Press((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					break;
				case "type":
					Type(rest);
					break;
				case "wait":
					Wait(int.Parse(rest));
					break;
				case "print":
					Print();
					break;
				case "quit":
					quitting = true;
					break;
				default:
					Console.WriteLine("? " + line);
					break;
			}
		}
		Send("OnApplicationQuit");
		return 0;
	}

	/// <summary>True once the game asked to quit (Application.Quit) or the person did.</summary>
	public static bool Quitting => quitting;

	/// <summary>Runs the load-time methods and makes the scene: BackgroundMusic, and Main Camera with Main.</summary>
	public static void Boot()
	{
		Application.quitting += () => quitting = true;
		Assembly game = typeof(global::Main).Assembly;
		foreach (MethodInfo method in game.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
		{
			if (method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
			{
				method.Invoke(null, null);
			}
		}
		new GameObject("BackgroundMusic").AddComponent<AudioSource>();
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<global::Main>();
	}

	public static void Wait(int frames)
	{
		for (int i = frames; i > 0 && !quitting; i--)
		{
			Frame();
		}
	}

	public static void Type(string text)
	{
		foreach (char c in text)
		{
			Press(KeyOf(c));
		}
	}

	public static void Click(float x, float y)
	{
		Input.mousePosition = new Vector3(x, Screen.height - y, 0f);
		Input.MouseButtonsHeld[0] = true;
		Input.MouseButtonsPressed[0] = true;
		Frame();
		Input.MouseButtonsHeld[0] = false;
		Input.MouseButtonsReleased[0] = true;
		Frame();
	}

	public static void Press(KeyCode key)
	{
		Input.KeysHeld.Add(key);
		Input.anyKeyDown = true;
		Frame(new Event { type = EventType.KeyDown, keyCode = key });
		Input.KeysHeld.Remove(key);
		Frame(new Event { type = EventType.KeyUp, keyCode = key });
	}

	private static KeyCode KeyOf(char c)
	{
		if (char.IsLetter(c))
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), char.ToUpperInvariant(c).ToString());
		}
		if (char.IsDigit(c))
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), "Alpha" + c);
		}
		switch (c)
		{
			case ' ':
				return KeyCode.Space;
			case '.':
				return KeyCode.Period;
			case '-':
				return KeyCode.Minus;
			default:
				throw new ArgumentException("no key types '" + c + "'");
		}
	}

	/// <summary>One frame: FixedUpdate and Update, OnGUI for the input event if any, then for a Repaint.</summary>
	private static void Frame(Event input = null)
	{
		Send("Start", once: true);
		Send("FixedUpdate");
		Send("Update");
		if (input != null)
		{
			Event.current = input;
			Send("OnGUI");
		}
		Input.anyKeyDown = false;
		GUI.BeginFrame();
		Event.current = new Event { type = EventType.Repaint };
		Send("OnGUI");
		Input.MouseButtonsPressed[0] = false;
		Input.MouseButtonsReleased[0] = false;
		Thread.Sleep(20);
	}

	private static void Send(string message, bool once = false)
	{
		foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (once && !started.Add(behaviour))
			{
				continue;
			}
			MethodInfo method = behaviour.GetType().GetMethod(message, Messages, null, System.Type.EmptyTypes, null);
			try
			{
				method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				// As Unity does, an exception in a message is logged and the player goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	/// <summary>The text the last frame drew, top to bottom, each line "[x,y] text".</summary>
	public static List<string> Screenful()
	{
		return GUI.FrameLabels.OrderBy(l => (int)l.position.y).ThenBy(l => l.position.x)
			.Select(l => $"[{(int)l.position.x,4},{(int)l.position.y,4}] {l.text}").ToList();
	}

	private static void Print()
	{
		Console.WriteLine("---- screen " + Screen.width + "x" + Screen.height);
		Screenful().ForEach(Console.WriteLine);
		Console.WriteLine("----");
	}
}

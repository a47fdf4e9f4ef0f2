// A stand-in for the Unity engine: scene objects and their components, kept in memory, with no rendering or sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public HideFlags hideFlags { get; set; }

		/// <summary>True for a live object, false for null.</summary>
		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);

		/// <summary>The stand-in never unloads a scene, so every object already lives for the whole run.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		/// <summary>Every live component of type T on the scene's objects (the host example calls their messages).</summary>
		public static T[] FindObjectsOfType<T>() where T : Component => GameObject.AllComponents<T>();
	}

	[Flags]
	public enum HideFlags
	{
		HideAndDontSave = 61,
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}

	public sealed class GameObject : Object
	{
		private static readonly List<GameObject> sceneObjects = new List<GameObject>();

		private readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			lock (sceneObjects)
			{
				sceneObjects.Add(this);
			}
		}

		public Transform transform { get; }

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			lock (components)
			{
				components.Add(component);
			}
			return component;
		}

		/// <summary>The first component of type T on this object, or null.</summary>
		public T GetComponent<T>()
		{
			lock (components)
			{
				foreach (Component component in components)
				{
					if (component is T found)
					{
						return found;
					}
				}
			}
			return default(T);
		}

		internal static T[] AllComponents<T>() where T : Component
		{
			List<T> found = new List<T>();
			lock (sceneObjects)
			{
				foreach (GameObject sceneObject in sceneObjects)
				{
					lock (sceneObject.components)
					{
						foreach (Component component in sceneObject.components)
						{
							if (component is T match)
							{
								found.Add(match);
							}
						}
					}
				}
			}
			return found.ToArray();
		}

		/// <summary>The first scene object with this name, or null.</summary>
		public static GameObject Find(string name)
		{
			lock (sceneObjects)
			{
				return sceneObjects.Find(o => o.name == name);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal Transform()
		{
		}

		public Vector3 position { get; set; }
	}

	public class MonoBehaviour : Component
	{
		public bool useGUILayout { get; set; } = true;
	}

	public sealed class Camera : Component
	{
		public Color backgroundColor { get; set; }
	}

	public sealed class AudioListener : Component
	{
	}

	public sealed class AudioClip : Object
	{
		private AudioClip()
		{
		}
	}

	/// <summary>Plays nothing aloud; it keeps what it was told to play.</summary>
	public sealed class AudioSource : Component
	{
		public AudioClip clip { get; set; }

		public bool loop { get; set; }

		public float volume { get; set; } = 1f;

		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = clip != null;

		public void Stop() => isPlaying = false;

		public void Pause() => isPlaying = false;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}

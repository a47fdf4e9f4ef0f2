/*
 * Holds no state and every method body is empty, so calls may come in any order, repeat, or pass
 * null.
 */
using System.Numerics;
using System.Security.Cryptography;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

internal class EventSink : IValueNotifier, IValueStore {
	public EventSink() {
	}

	public void Flush() {
	}

	public void SetValue(string key, string value) {
	}

	public void Notify(int code, object payload) {
	}
}

// Stand-in for Unity's runtime services: time, saved ints, keys, the application, coroutine waits
// and the inspector attribute.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>The frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>Keeps ints by key for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static bool HasKey(string key)
		{
			return ints.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		/// <summary>True while the host holds the key.</summary>
		public static bool GetKey(KeyCode key)
		{
			return Host.keys.Contains(key);
		}
	}

	public static class Application
	{
		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(int index)
		{
			SceneManager.LoadScene(index);
		}

		public static void Quit()
		{
			Host.HasQuit = true;
		}

		/// <summary>No browser here: the URL goes to the player log.</summary>
		public static void OpenURL(string url)
		{
			Host.Log("OpenURL \"" + url + "\"");
		}
	}

	/// <summary>Waits that many seconds of scaled time.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}

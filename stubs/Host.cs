// Stand-in for the Unity player loop, and the calls with which a host program plays the engine's
// part: run a frame, hold a key, bring two objects into contact, list the scene, reset for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public double due;
			public string method;
			public IEnumerator routine;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();

		internal static readonly List<Object> destroyQueue = new List<Object>();

		internal static readonly List<Pending> pending = new List<Pending>();

		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>Scaled seconds since the start.</summary>
		internal static double now;

		/// <summary>Frames run since the start.</summary>
		internal static int frame;

		/// <summary>Set by Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }

		/// <summary>Every live object, active or not.</summary>
		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>The ints that PlayerPrefs keeps.</summary>
		public static IReadOnlyDictionary<string, int> Prefs => PlayerPrefs.ints;

		/// <summary>
		/// One frame: Awake for behaviours newly active in the hierarchy, Start before the first
		/// Update, Update, then due Invokes and coroutines, destroys and a pending scene load.
		/// </summary>
		public static bool Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken))
			{
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started && b.enabled && b.gameObject.activeInHierarchy))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in live.Where(b => b.enabled && b.gameObject.activeInHierarchy))
			{
				Call(behaviour, "Update");
			}
			foreach (Pending due in pending.Where(p => p.due <= now + 1e-9).OrderBy(p => p.due).ToList())
			{
				pending.Remove(due);
				if (due.owner.destroyed)
				{
					continue;
				}
				if (due.routine == null)
				{
					Call(due.owner, due.method);
				}
				else
				{
					Step(due);
				}
			}
			foreach (Object obj in destroyQueue.ToList())
			{
				Remove((obj as Component)?.gameObject ?? (GameObject)obj);
			}
			destroyQueue.Clear();
			if (SceneManager.loading >= 0)
			{
				int index = SceneManager.loading;
				SceneManager.loading = -1;
				foreach (GameObject obj in objects.Where(o => !Root(o).kept).ToList())
				{
					Remove(obj);
				}
				SceneManager.builders[index]();
				return true;
			}
			return false;
		}

		public static void Hold(KeyCode key, bool down)
		{
			if (down)
			{
				keys.Add(key);
			}
			else
			{
				keys.Remove(key);
			}
		}

		/// <summary>Sends OnTriggerEnter to both; false when either collider is off or inactive.</summary>
		public static bool Trigger(GameObject a, GameObject b)
		{
			return Contact(a, b, "OnTriggerEnter", o => o.GetComponent<Collider>());
		}

		/// <summary>Sends OnCollisionEnter to both; false when either collider is off or inactive.</summary>
		public static bool Collide(GameObject a, GameObject b)
		{
			return Contact(a, b, "OnCollisionEnter", o => new Collision(o));
		}

		/// <summary>Destroys every object and clears time, keys and pending calls.</summary>
		public static void Reset()
		{
			foreach (GameObject obj in objects.ToList())
			{
				Remove(obj);
			}
			destroyQueue.Clear();
			pending.Clear();
			keys.Clear();
			now = 0;
			frame = 0;
			Time.timeScale = 1f;
			HasQuit = false;
			SceneManager.loading = -1;
		}

		internal static void Log(string line)
		{
			Console.Error.WriteLine(line);
		}

		/// <summary>Calls a message by name, private ones too; an exception is logged as Unity does.</summary>
		internal static void Call(MonoBehaviour behaviour, string name, object arg = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException.ToString());
			}
		}

		/// <summary>Runs a coroutine to its next yield and queues it for when the yield is due.</summary>
		internal static void Step(Pending routine)
		{
			if (routine.routine.MoveNext())
			{
				routine.due = now + ((routine.routine.Current as WaitForSeconds)?.seconds ?? 0f);
				pending.Add(routine);
			}
		}

		private static bool Contact(GameObject a, GameObject b, string message, Func<GameObject, object> about)
		{
			bool Touchable(GameObject o) => o.activeInHierarchy && o.GetComponent<Collider>() is Collider c && c.enabled;
			if (!Touchable(a) || !Touchable(b))
			{
				return false;
			}
			a.SendMessage(message, about(b));
			b.SendMessage(message, about(a));
			return true;
		}

		private static GameObject Root(GameObject obj)
		{
			return obj.transform.parent is null ? obj : Root(obj.transform.parent.gameObject);
		}

		private static void Remove(GameObject obj)
		{
			for (int i = obj.transform.childCount - 1; i >= 0; i--)
			{
				Remove(obj.transform.GetChild(i).gameObject);
			}
			obj.destroyed = true;
			obj.components.ForEach(c => c.destroyed = true);
			objects.Remove(obj);
		}
	}
}

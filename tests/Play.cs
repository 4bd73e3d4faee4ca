using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh install played through the example's scenes and commands; the engine's
/// state is static, so it is reset first, and the player log is kept to be read.
/// </summary>
public abstract class Play
{
	private readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Console.SetError(log);
	}

	/// <summary>Runs the commands and returns the last report.</summary>
	protected static string Run(params string[] commands)
	{
		return commands.Select(Program.Do).ToList().Last();
	}

	/// <summary>From the menu, as a player: the first bike, then the level, until the bike is out.</summary>
	protected static void ToLevel(int level)
	{
		Program.Start();
		Run("MainMenubtn Play", "MainMenubtn use", "Levelselection " + level, "wait 3.5");
	}

	protected static GameObject Obj(string name)
	{
		return Host.Objects.First(o => o.name == name);
	}

	protected static bool Shown(string name)
	{
		return Host.Objects.Any(o => o.name == name && o.activeInHierarchy);
	}

	protected static string Text(string name)
	{
		return Obj(name).GetComponent<Text>().text;
	}

	protected static bool Muted()
	{
		return SoundManager.instance.GetComponent<AudioSource>().mute;
	}

	protected static bool Same(Quaternion a, Quaternion b)
	{
		return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.9999f;
	}

	protected int Logged(string line)
	{
		return log.ToString().Split(Environment.NewLine).Count(l => l == line);
	}
}

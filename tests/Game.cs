using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene and frames are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's start, with what it prints kept; scripts of commands that play the stages.</summary>
public sealed class Game
{
	readonly StringWriter output = new StringWriter();

	public Game()
	{
		Engine.Out = output;
		Player.Start();
	}

	/// <summary>Runs the commands and gives back what they printed.</summary>
	public string Run(string commands)
	{
		int from = output.GetStringBuilder().Length;
		Player.Run(new StringReader(commands));
		return output.ToString().Substring(from);
	}

	public static string Each(string command, int count) =>
		string.Concat(Enumerable.Range(1, count).Select(i => string.Format(command, i) + "\n"));

	public const string Play = "tap playbtn\nwait 0.2\n";
	public static readonly string Hammer = "tap btn1\nwait 1.2\n"
		+ string.Concat(new[] { "bstand1", "fstand2", "backtyre3", "fronttyre4", "pedal5" }.Select(p => "drag hammer " + p + "\nwait 1.5\n"));
	public static readonly string Welder = "tap btn2\nwait 1.2\n" + Each("drag welder crack{0} 1 2.5", 6) + "wait 1\n";
	public const string Bottle = "tap btn3\nwait 1.2\ntap btn4\nwait 1.2\ndrag bottle brush\nwait 5\n";
	public static readonly string Brush = Each("drag brush bubble{0} 12", 5) + "wait 1\n";
	public static readonly string Shower = "tap btn5\nwait 1.2\n" + Each("drag shower bubble{0} 13", 5) + "wait 1\n";
	public static readonly string Blower = "tap btn6\nwait 1.2\n" + Each("drag blower splash{0} 13", 5) + "wait 4\n";

	public static readonly string Comb = "tap btn1\nwait 1.2\n" + Each("drag churcha dust{0} 12", 4) + "wait 1\n";
	public const string Mud = "tap btn2\nwait 1.2\ndrag hbrush mud 12\nwait 1\n";
	public static readonly string BodyBrush = "tap btn3\nwait 1.2\ntap btn4\nwait 1.2\ndrag bottle bbrush\nwait 5\n"
		+ Each("drag bbrush bubble{0} 12", 4) + "wait 1\n";
	public static readonly string HorseShower = "tap btn5\nwait 1.2\n" + Each("drag hshower bubble{0} 13", 4) + "wait 3\n";
	public const string Legs = "drag lbrush hoof1 12\ndrag lbrush hoof2 12\nwait 6\ndrag lbrush hoof3 12\ndrag lbrush hoof4 12\nwait 4\n";

	/// <summary>Brings the next button in as a finished stage does, and taps it.</summary>
	public string Next()
	{
		GameObject.Find("Princess").GetComponent<Princess>().comeNext();
		return Run("wait 3.6\ntap nextbtn\nwait 0.2");
	}

	public static GameObject Find(string name) => GameObject.Find(name);
	public static Vector3 Pos(string name) => Find(name).transform.position;
	public static float Alpha(string name) => Find(name).GetComponent<tk2dSprite>().color.a;
	public static bool Live(string name) => Find(name).GetComponent<tk2dButton>().enabled;

	/// <summary>The step buttons btn1 to btnN whose button is on.</summary>
	public static string LiveButtons(int count) =>
		string.Join(",", Enumerable.Range(1, count).Select(i => "btn" + i).Where(Live));

	public static void Near(double expected, double actual, double within = 0.02) =>
		Assert.InRange(actual, expected - within, expected + within);

	public static string[] Lines(string printed) => printed.Split('\n', StringSplitOptions.TrimEntries);
}

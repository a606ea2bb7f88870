// The start: does the engine's part, builds scene 0 and plays the game from typed commands, one a
// line, in frames of 0.02 s of game time, until the input ends or the game quits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	public static void Main()
	{
		Start();
		Run(Console.In);
	}

	public static void Start()
	{
		Time.deltaTime = 0.02f;
		Engine.Quit = false;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Load(0);
	}

	public static void Run(TextReader input)
	{
		// Quit is tested before each read, so no further line is consumed once the game has quit.
		for (string line; !Engine.Quit && (line = input.ReadLine()) != null;)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped as comments.
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			// A missing word, a bad number or an unknown key name is logged and the run goes on;
			// any other exception stops the run.
			try
			{
				Do(w);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				Engine.Log("cannot read: " + line);
			}
		}
	}

	static void Do(string[] w)
	{
		// All words after the command form the name, so names with spaces such as "Explosion
		// SubEmitter" work.
		string name = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "wait": Frames(Number(w[1])); break;
			case "tap": Tap(name); break;
			// Defaults: one pass and a 0.2 s hold on the target.
			case "drag": Drag(w[1], w[2], w.Length > 3 ? int.Parse(w[3]) : 1, w.Length > 4 ? Number(w[4]) : 0.2f); break;
			case "key":
				Engine.HoldKey(Enum.Parse<KeyCode>(w[1]));
				Engine.Frame();
				break;
			// The last word is the component and the words before it are the object's name.
			case "add": Add(string.Join(" ", w.Skip(1).SkipLast(1)), w[^1]); break;
			case "show": Show(name); break;
			default: Engine.Log("unknown command: " + w[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads the same on every machine.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Frames(float seconds)
	{
		// Seconds are rounded to whole frames: 0.3 s gives 15 frames. 0.01 s gives
		// Math.Round(0.5), which is 0, so no frame runs. A negative time also runs no frame.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Engine.Quit; i--)
			Engine.Frame();
	}

	static void Tap(string name)
	{
		GameObject o = GameObject.Find(name);
		tk2dButton button = o ? o.GetComponent<tk2dButton>() : null;
		if (!o)
			Engine.Log("no active object " + name);
		else if (!button || !button.Tap())
			Engine.Log(name + ": the button is off");
		else
			Engine.Frame();
	}

	/// <summary>
	/// Presses on the object, drags it onto the target and holds it there, then back toward where the
	/// press began until it leaves the target's box and onto it again, times times in all; then releases.
	/// </summary>
	static void Drag(string name, string targetName, int times, float hold)
	{
		GameObject o = GameObject.Find(name), target = GameObject.Find(targetName);
		if (!o || !target)
		{
			Engine.Log("no active object " + (o ? targetName : name));
			return;
		}
		Vector3 start = o.transform.position;
		Input.mousePosition = start;
		if (!Engine.Press(o))
		{
			Engine.Log(name + " has no enabled collider");
			return;
		}
		Engine.Frame();
		// Stops early if the target is destroyed mid-drag.
		for (int i = 0; i < times && target && !Engine.Quit; i++)
		{
			// On later passes the pointer steps back 0.25 a frame, so the target sees the pointer
			// leave before it arrives again. With the start 3 units left of the target, it leaves
			// after 4 steps, since a distance of exactly 1 is outside.
			while (i > 0 && Inside(Input.mousePosition, target) && Input.mousePosition != start)
			{
				Vector3 way = start - Input.mousePosition;
				// The last step snaps onto the start rather than passing it.
				Input.mousePosition = way.magnitude <= 0.25f ? start : Input.mousePosition + way * (0.25f / way.magnitude);
				Engine.Frame();
			}
			Input.mousePosition = target.transform.position;
			Engine.Frame();
			Frames(hold);
		}
		Engine.Release();
		Engine.Frame();
	}

	/// <summary>
	/// A 2×2 square around the target's centre; z is ignored.
	/// </summary>
	static bool Inside(Vector3 p, GameObject target) =>
		Math.Abs(p.x - target.transform.position.x) < 1 && Math.Abs(p.y - target.transform.position.y) < 1;

	/// <summary>The active object of that name, else an inactive one.</summary>
	static GameObject Any(string name) => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();

	static void Add(string name, string component)
	{
		GameObject o = Any(name);
		// The game's own assembly is tried first, then UnityEngine with the prefix added, so "add
		// x Drag" finds the game's Drag.
		Type type = typeof(MainMenu).Assembly.GetType(component) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + component);
		if (o == null || type == null)
			Engine.Log(o == null ? "no object " + name : "no component " + component);
		else
			o.AddComponent(type);
	}

	static string N(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

	static void Show(string name)
	{
		GameObject o = Any(name);
		if (o == null)
		{
			Engine.Log("no object " + name);
			return;
		}
		Transform t = o.transform;
		string line = name + " active=" + (o.activeInHierarchy ? "yes" : "no") + " pos=" + N(t.position.x) + "," + N(t.position.y)
			+ " scale=" + N(t.localScale.x) + "," + N(t.localScale.y) + " rot=" + N(t.localEulerAngles.z);
		if (o.GetComponent<tk2dSprite>() is tk2dSprite sprite)
			line += " alpha=" + N(sprite.color.a) + " order=" + sprite.SortingOrder;
		if (o.GetComponent<tk2dButton>() is tk2dButton button)
			line += " button=" + (button.enabled ? "on" : "off");
		if (o.GetComponent<Collider>() is Collider box)
			line += " collider=" + (box.enabled ? "on" : "off");
		// Only the first of these that the object has decides "playing".
		bool? playing = o.GetComponent<AudioSource>()?.isPlaying ?? o.GetComponent<ParticleSystem>()?.isPlaying ?? o.GetComponent<tk2dSpriteAnimator>()?.isPlaying;
		if (playing != null)
			line += " playing=" + (playing.Value ? "yes" : "no");
		// Transform is left out because every object has one.
		line += " components=" + string.Join(",", o.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
		Engine.Log(line);
	}
}

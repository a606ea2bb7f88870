// The engine's part for this example: builds scene 0 (the menu) and scene 1 (the game) in code, every
// object that src/ looks up, wired as the editor's scenes would wire them. Objects have no art.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Any scene number other than 0 builds the game.
	/// </summary>
	public static void Build(int n)
	{
		if (n == 0)
			Menu();
		else
			Game();
	}

	static GameObject Empty(string name, float x, float y, GameObject parent = null)
	{
		var o = new GameObject(name);
		// A null parent leaves the object at the root. The parent is set before localPosition, so
		// x and y are relative to it.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y);
		return o;
	}

	static GameObject Sprite(string name, float x, float y, GameObject parent, float alpha = 1, string tag = "Untagged")
	{
		GameObject o = Empty(name, x, y, parent);
		o.tag = tag;
		o.AddComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);
		return o;
	}

	/// <summary>A collider; the ones that the code switches on start off.</summary>
	static GameObject Box(GameObject o, bool enabled, bool trigger = true)
	{
		var box = o.AddComponent<BoxCollider>();
		box.enabled = enabled;
		// Colliders are triggers unless told otherwise.
		box.isTrigger = trigger;
		return o;
	}

	static GameObject Button(string name, float x, float y, GameObject parent, GameObject target, string message, object argument = null, bool enabled = true)
	{
		GameObject o = Sprite(name, x, y, parent);
		var button = o.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		button.messageArgument = argument;
		button.enabled = enabled;
		return o;
	}

	static GameObject Sound(GameObject o, bool loop)
	{
		o.AddComponent<AudioSource>().loop = loop;
		return o;
	}

	static void Particles(string name, GameObject parent, bool loop) => Empty(name, 0, 0, parent).AddComponent<ParticleSystem>().loop = loop;

	/// <summary>A tool's hint arrows, one above each target.</summary>
	static void Arrows(string name, float[] x, float[] y, GameObject parent)
	{
		// Each arrow sits 0.6 above its target: a crack at (3, -0.9) gets its arrow at (3, -0.3).
		for (int i = 0; i < x.Length; i++)
			Sprite(name + (i + 1), x[i], y[i] + 0.6f, parent);
	}

	/// <summary>Targets name1, name2, … with their colliders off until their tool comes.</summary>
	static void Targets(string name, float[] x, float[] y, GameObject parent, float alpha, string tag)
	{
		// The tag and alpha passed in apply to every target. The colliders start off.
		for (int i = 0; i < x.Length; i++)
			Box(Sprite(name + (i + 1), x[i], y[i], parent, alpha, tag), false);
	}

	static void Menu()
	{
		Sound(Empty("bgsound", 0, 0), true);
		GameObject menu = Empty("MainMenu", 0, 0);
		Sprite("title", 0, 6, null);
		// These are start positions. The tests expect the intro to end with playbtn at x -3.86 and
		// ratebtn at y -1.86.
		Button("playbtn", -10, -1.86f, null, menu, "tab_OnPlay");
		Button("ratebtn", 3.86f, -6, null, menu, "tab_OnRate");
		menu.AddComponent<MainMenu>();
		// The dialog waits off to the side at x 10; the tests expect it at x 0 while open and back
		// at 10 when closed.
		GameObject dialog = Sprite("ExitDialog", 10, 0, null);
		Button("yes", -1, -1, dialog, dialog, "BtnYes");
		Button("no", 1, -1, dialog, dialog, "BtnNo");
		Button("rate", 0, -2, dialog, dialog, "BtnRate");
		dialog.AddComponent<ExitDialog>();
	}

	static void Game()
	{
		GameObject princess = Empty("Princess", 0, 0);
		GameObject carriage = Empty("CarriageCare", 0, 0), horse = Empty("HorseCare", 0, 0), final = Empty("Final", 0, 0);
		var p = princess.AddComponent<Princess>();
		p.CarriageCare = carriage;
		p.HorseCare = horse;
		p.Final = final;
		// Parked as Princess.tap_next leaves it.
		GameObject next = Box(Button("nextbtn", 0, 0, null, princess, "tap_next", null, false), false, false);
		next.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		next.transform.localScale = Vector3.zero;
		next.transform.localPosition = new Vector3(5.79f, .93f, -4.12f);
		// voice1..5 and finaltaskparticles1..5 sit at the root, shared by every stage.
		for (int i = 1; i <= 5; i++)
		{
			Sound(Empty("voice" + i, 0, 0), false);
			Particles("finaltaskparticles" + i, null, false);
		}
		foreach (string name in new[] { "subpar1", "fixnewpar", "nuggettaskparticle", "packtaskparticle", "chickentaskparticle" })
			Particles(name, null, false);
		Carriage(carriage);
		Horse(horse);
		Feeding(final);
		// Inactive, so GameObject.Find misses them until their stage comes. Player's show and add
		// still reach them.
		horse.SetActive(false);
		final.SetActive(false);
	}

	static void Carriage(GameObject c)
	{
		// Step buttons btn1..btn6 lie at x -4.8 to 1.2 in steps of 1.2. Each sends its step number
		// with washbutton, and all start disabled.
		for (int i = 1; i <= 6; i++)
			Button("btn" + i, -6 + 1.2f * i, 3.8f, c, c, "washbutton", i, false);

		// The loose parts lie where CollisionScript sets the hammer to strike them.
		GameObject hammer = Sprite("hammer", -8, 1.5f, c);
		Box(Sprite("hcollider", 0, 0, hammer), false).AddComponent<CollisionScript>();
		// Each part name ends in its index, the number that splitNumber reads from a name.
		float[] px = { -2.06f, 0.97f, -2.95f, 1.65f, -1.69f }, py = { 1.19f, 0.27f, -1.13f, -1.41f, -1.78f };
		string[] parts = { "bstand1", "fstand2", "backtyre3", "fronttyre4", "pedal5" };
		for (int i = 0; i < parts.Length; i++)
			Box(Sprite(parts[i], px[i], py[i], c), false);
		Arrows("hArrow", px, py, c);

		// Cracks lie inside the welder's bounds.
		GameObject welder = Sound(Sprite("welder", -9, -5.2f, c), true);
		Box(Sprite("wcollider", 0, 0, welder), false).AddComponent<CollisionScript>();
		float[] cx = { 3, 5.5f, 3, 5.5f, -2, 0.5f }, cy = { -0.9f, -0.9f, -3.4f, -3.4f, -4, -4 };
		Targets("crack", cx, cy, c, 1, "cracks");
		Arrows("wArrow", cx, cy, c);
		Particles("Flare", c, true);

		// The brush's own collider starts on, unlike the child colliders of the other tools.
		Box(Sprite("brush", -10, -3, c), true).AddComponent<CollisionScript>();
		Sprite("bottle", -11, -3.25f, c).AddComponent<tk2dSpriteAnimator>();
		Sprite("botArrow", 1.75f, -2.4f, c);
		GameObject slayer = Sprite("slayer", 1.75f, -3, c);
		slayer.AddComponent<tk2dSpriteAnimator>();
		// The slayer starts scaled to zero; the tests expect it to grow to 1.46 after the bottle
		// drag and shrink back.
		slayer.transform.localScale = Vector3.zero;
		// Bubbles lie inside the shower's bounds.
		float[] bx = { -4.75f, -4.75f, -2.25f, 0.25f, 2.75f }, by = { -1, -3.5f, -5.5f, -5.5f, -5.5f };
		// Bubbles start transparent. The tests expect lathering to raise their alpha to 1.
		Targets("bubble", bx, by, c, 0, "bubbles");
		Arrows("bArrow", bx, by, c);
		Particles("bubble_particles", c, true);

		GameObject shower = Sound(Sprite("shower", -12, -3, c), true);
		Box(Sprite("scollider", 0, 0, shower), false).AddComponent<CollisionScript>();
		Particles("water_particles", c, true);
		// The shower's arrows reuse the bubble positions. The splash targets form a row at y 2.75,
		// and the blower's arrows mark them.
		Arrows("sArrow", bx, by, c);
		float[] sx = { -5, -2.5f, 0, 2.5f, 5 }, sy = { 2.75f, 2.75f, 2.75f, 2.75f, 2.75f };
		Targets("splash", sx, sy, c, 0, "splash");

		GameObject blower = Sound(Sprite("blower", -13, 1.5f, c), true);
		Box(Sprite("bbcollider", 0, 0, blower), false).AddComponent<CollisionScript>();
		Particles("air_particles", c, true);
		Arrows("bbArrow", sx, sy, c);
		c.AddComponent<CarriageCare>();
	}

	static void Horse(GameObject h)
	{
		GameObject box = Empty("box", 0, 0, h);
		// The horse's five step buttons sit under "box". The tests expect box to be scaled to zero
		// after the shower.
		for (int i = 1; i <= 5; i++)
			Button("btn" + i, -6 + 1.2f * i, 3.8f, box, h, "washbutton", i, false);

		Sprite("churcha", -9, -2.6f, h).AddComponent<CollisionScriptForHorse>();
		float[] dx = { -2.5f, 0, 2.5f, 5 }, dy = { 1, 1, 1, 1 };
		Targets("dust", dx, dy, h, 1, "dusts");
		Arrows("dArrow", dx, dy, h);
		Particles("dust_particles", h, true);

		Sprite("hbrush", -10, -2.08f, h).AddComponent<CollisionScriptForHorse>();
		Box(Sprite("mud", -1.25f, 2.5f, h), false);
		Sprite("mArrow", -1.25f, 3.1f, h);

		Box(Sprite("bbrush", -11, -2.6f, h), true).AddComponent<CollisionScriptForHorse>();
		Sprite("bottle", -12, -2.08f, h).AddComponent<tk2dSpriteAnimator>();
		Sprite("botArrow", -1.47f, -2, h);
		GameObject slayer = Sprite("slayer", -1.47f, -2.6f, h);
		slayer.AddComponent<tk2dSpriteAnimator>();
		slayer.transform.localScale = Vector3.zero;
		// Bubbles lie inside the shower's bounds.
		float[] bx = { -4.5f, -2, 0.5f, 3 }, by = { -0.9f, -0.9f, -0.9f, -0.9f };
		Targets("bubble", bx, by, h, 0, "bubbles");
		Arrows("bArrow", bx, by, h);
		Particles("bubble_particles", h, true);

		GameObject shower = Sound(Sprite("hshower", -13, -2.44f, h), true);
		Box(Sprite("scollider", 0, 0, shower), false).AddComponent<CollisionScriptForHorse>();
		Particles("water_particles", h, true);
		Arrows("sArrow", bx, by, h);
		for (int i = 1; i <= 4; i++)
			Sprite("splash" + i, bx[i - 1], 3.75f, h, 0, "splash");

		// Each leg holds its arrows, then its two hooves.
		for (int leg = 0; leg < 2; leg++)
		{
			GameObject o = Sprite(leg == 0 ? "bleg" : "fleg", 0, leg == 0 ? -2.75f : -5.5f, h);
			o.transform.localScale = Vector3.zero;
			// The arrows and hooves sit at x -1.25 and 1.25 (2.5·i − 3.75). Index 1–2 belongs to
			// bleg and 3–4 to fleg.
			for (int i = 1; i <= 2; i++)
				Sprite("lArrow" + (2 * leg + i), 2.5f * i - 3.75f, 0.6f, o);
			for (int i = 1; i <= 2; i++)
			{
				// The shoof copies use the leg's y but hang under h, so they keep their own scale
				// while the leg is at zero.
				Box(Sprite("hoof" + (2 * leg + i), 2.5f * i - 3.75f, 0, o, 1, "dusts"), false);
				Sprite("shoof" + (2 * leg + i), 2.5f * i - 3.75f, o.transform.localPosition.y, h);
			}
		}
		GameObject lbrush = Sprite("lbrush", 9, -4.25f, h);
		Box(Sprite("lbcollider", 0, 0, lbrush), false).AddComponent<CollisionScriptForHorse>();
		Particles("lbdust_particles", h, true);
		h.AddComponent<HorseCare>();
	}

	static void Feeding(GameObject f)
	{
		GameObject horse = Box(Sprite("horse", -1.5f, 1.5f, f), true);
		horse.AddComponent<CollisionScriptForHorse>();
		horse.AddComponent<tk2dSpriteAnimator>();
		// Ten carrots in two rows of five at x -4, -2, 0, 2, 4: carrot1–5 at y -2.5 and carrot6–10
		// at y -4.5.
		for (int i = 0; i < 10; i++)
			Sprite("carrot" + (i + 1), -4 + 2 * (i % 5), i < 5 ? -2.5f : -4.5f, f, 1, "carrot");
		Sprite("fArrow", 2.5f, -0.8f, f);
		Particles("mainpar", f, true);
		Sound(Empty("firesound1", 0, 0, f), true);
		Sound(Empty("firesound2", 0, 0, f), true);
		Particles("Explosion SubEmitter", f, false);
		// The end buttons start disabled; the tests expect them to stay off until the finale.
		Button("homebtn", -2, 3, f, f, "tap_OnHome", null, false);
		Button("ratebtn", 0, 3, f, f, "tap_OnRate", null, false);
		Button("retrybtn", 2, 3, f, f, "tap_OnRetry", null, false);
		// abox starts off and bbox on; neither is a trigger.
		Box(Empty("abox", 0, -7, f), false, false);
		Box(Empty("bbox", 0, -8.5f, f), true, false);
		f.AddComponent<Final>();
	}
}

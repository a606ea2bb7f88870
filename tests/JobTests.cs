/*
 * Plays each job of the example on a fresh Game, which sends the engine's printing to its own
 * writer, and checks what was printed and where objects, buttons and sprites end up. The command
 * scripts come from Game, and so do the helpers that find an object, read its position or sprite
 * alpha, and tell whether its tk2dButton is enabled. Near allows 0.02 either way unless a wider
 * margin is given. Tests run one at a time because the engine's scene and frames are shared.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>One test for each job in JOBS.md, played through the example's scenes and commands.</summary>
public class JobTests
{
	[Fact]
	public void Menu_StartsTheMusicSlidesTheButtonsInThenLoopsThem()
	{
		var game = new Game();
		// Four seconds of frames lets the intro settle. The music must be announced exactly once
		// in that time.
		string said = game.Run("wait 4");
		Assert.Single(Lines(said), "sound: bgsound");
		Near(1, Pos("title").y);
		Near(-3.86, Pos("playbtn").x);
		Near(-1.86, Pos("ratebtn").y);
		Assert.NotNull(Find("playbtn").GetComponent<ButtonEffect>());
		// The rate button's turn and the title and play button scales are read first; 0.3 s later
		// each must have changed, so the looping effects run after the intro.
		float turn = Find("ratebtn").transform.localEulerAngles.z;
		Vector3 title = Find("title").transform.localScale, play = Find("playbtn").transform.localScale;
		game.Run("wait 0.3");
		Assert.NotEqual(turn, Find("ratebtn").transform.localEulerAngles.z);
		Assert.NotEqual(title, Find("title").transform.localScale);
		Assert.NotEqual(play, Find("playbtn").transform.localScale);
	}

	[Fact]
	public void Play_LoadsTheGame()
	{
		string said = new Game().Run(Play);
		Assert.Contains("scene 1 loaded", said);
		Assert.Null(Find("playbtn"));
		Assert.NotNull(Find("CarriageCare"));
	}

	[Fact]
	public void Rate_AsksForTheRatePage()
	{
		Assert.Contains("ad: rate page", new Game().Run("tap ratebtn"));
	}

	[Fact]
	public void ExitDialog_EscapeLocksTheMenu_NoAndRateUnlockIt_YesQuits()
	{
		var game = new Game();
		// After 3 s, Escape slides ExitDialog to x 0 and turns both menu buttons off. A tap on an
		// off button prints that it is off.
		game.Run("wait 3\nkey Escape\nwait 0.5");
		Near(0, Pos("ExitDialog").x);
		Assert.False(Live("playbtn") || Live("ratebtn"));
		Assert.Contains("playbtn: the button is off", game.Run("tap playbtn"));

		game.Run("tap no\nwait 0.5");
		Near(10, Pos("ExitDialog").x);
		Assert.True(Live("playbtn") && Live("ratebtn"));

		// Rate closes the dialog just as No does, asks for the rate page and clears GameManager's
		// flag for an open exit dialog.
		string said = game.Run("key Escape\nwait 0.5\ntap rate\nwait 0.5");
		Assert.Contains("ad: rate page", said);
		Near(10, Pos("ExitDialog").x);
		Assert.True(Live("playbtn") && Live("ratebtn"));
		Assert.False(GameManager.Instance.b_ExitDialogEnable);

		Assert.Contains("quit", game.Run("key Escape\ntap yes\nwait 1"));
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void Stages_NextButtonGivesHorseCareWithAnInterstitialThenTheFinalWithAVideo()
	{
		var game = new Game();
		game.Run(Play);
		Assert.Null(Find("HorseCare"));
		Assert.False(Live("nextbtn"));
		// comeNext is called directly to stand in for a finished carriage stage. The 3.6 s wait
		// lets the next button slide in to y -2.43 and turn on.
		Find("Princess").GetComponent<Princess>().comeNext();
		game.Run("wait 3.6");
		Assert.True(Live("nextbtn"));
		Near(-2.43, Pos("nextbtn").y);

		// Only 0.1 s after the tap, the interstitial is asked for, the scene has changed, and the
		// next button is off and fully transparent.
		string said = game.Run("tap nextbtn\nwait 0.1");
		Assert.Contains("ad: interstitial", said);
		Assert.Null(Find("CarriageCare"));
		Assert.NotNull(Find("HorseCare"));
		Assert.False(Live("nextbtn"));
		Near(0, Alpha("nextbtn"));

		// Game.Next repeats the same steps; from HorseCare they lead to a video and to Final,
		// which has no next button.
		said = game.Next();
		Assert.Contains("ad: video", said);
		Assert.Null(Find("HorseCare"));
		Assert.NotNull(Find("Final"));
		Assert.Null(Find("nextbtn"));
	}

	[Fact]
	public void CarriageCare_SixStepsOneButtonAtATimeThenTheNextButton()
	{
		var game = new Game();
		game.Run(Play);
		Assert.Equal("btn1", LiveButtons(6));
		// The Hammer script hits five parts, and each hit prints one "fixed" line.
		string said = game.Run(Hammer);
		Assert.Equal(5, Lines(said).Count(l => l.StartsWith("fixed ")));
		Assert.Equal("btn2", LiveButtons(6));

		game.Run(Welder);
		Assert.All(Enumerable.Range(1, 6), i => Assert.True(Alpha("crack" + i) <= 0));
		Assert.Equal("btn3", LiveButtons(6));

		// With only 1 s after the bottle, the slayer is caught mid-animation at y scale 1.46. Four
		// more seconds bring it to 0 and leave a CarriageCareDrag on the brush.
		said = game.Run("tap btn3\nwait 1.2\ntap btn4\nwait 1.2\ndrag bottle brush\nwait 1");
		Assert.Contains("animation: slayer", said);
		Near(1.46, Find("slayer").transform.localScale.y);
		game.Run("wait 4");
		Near(0, Find("slayer").transform.localScale.y);
		Assert.NotNull(Find("brush").GetComponent<CarriageCareDrag>());

		game.Run(Brush);
		Assert.All(Enumerable.Range(1, 5), i => Assert.True(Alpha("bubble" + i) >= 1));
		game.Run(Shower);
		Assert.All(Enumerable.Range(1, 5), i => Assert.True(Alpha("bubble" + i) <= 0 && Alpha("splash" + i) >= 1));
		Assert.Equal("btn6", LiveButtons(6));
		Assert.False(Live("nextbtn"));

		game.Run(Blower);
		Assert.All(Enumerable.Range(1, 5), i => Assert.True(Alpha("splash" + i) <= 0));
		// After the blower, no step button is on and the next button has slid in.
		Assert.Equal("", LiveButtons(6));
		Assert.True(Live("nextbtn"));
		Near(-2.43, Pos("nextbtn").y);
	}

	[Fact]
	public void HorseCare_CombHoofBrushShampooBodyBrushShowerLegsThenTheNextButton()
	{
		var game = new Game();
		game.Run(Play);
		// One Next leads to HorseCare, which has five step buttons, not six.
		game.Next();
		Assert.Equal("btn1", LiveButtons(5));
		game.Run(Comb);
		Assert.All(Enumerable.Range(1, 4), i => Assert.True(Alpha("dust" + i) <= 0));
		Assert.Equal("btn2", LiveButtons(5));
		// Mud and body brush run back to back; mud is step 2 and the bottle and body brush take
		// btn3 and btn4, so btn5 follows.
		game.Run(Mud + BodyBrush);
		Assert.True(Alpha("mud") <= 0);
		Assert.All(Enumerable.Range(1, 4), i => Assert.True(Alpha("bubble" + i) >= 1));
		Assert.Equal("btn5", LiveButtons(5));
		game.Run(HorseShower);
		Assert.All(Enumerable.Range(1, 4), i => Assert.True(Alpha("bubble" + i) <= 0));
		Near(0, Find("box").transform.localScale.x);
		Near(1, Find("bleg").transform.localScale.x, 0.2);
		Assert.False(Live("nextbtn"));

		// The Legs script brushes hooves 1 and 2, waits 6 s, then brushes hooves 3 and 4. Every
		// shoof then shrinks to 0 and fleg to about 0.
		game.Run(Legs);
		Assert.All(Enumerable.Range(1, 4), i => Near(0, Find("shoof" + i).transform.localScale.x));
		Near(0, Find("fleg").transform.localScale.x, 0.2);
		Assert.True(Live("nextbtn"));
	}

	[Fact]
	public void Final_TenCarrotsThenTheFinaleAndItsButtons()
	{
		var game = new Game();
		game.Run(Play);
		game.Next();
		game.Next();
		// Nine carrots each play the horse animation once without printing "end", and 5 s later
		// the home button is still off.
		string said = game.Run(Each("drag carrot{0} horse\nwait 2.2", 9));
		Assert.Equal(9, Lines(said).Count(l => l == "animation: horse"));
		Assert.DoesNotContain("end", Lines(said));
		Assert.Contains("homebtn: the button is off", game.Run("wait 5\ntap homebtn"));

		said = game.Run("drag carrot10 horse\nwait 2.2");
		Assert.Contains("end", Lines(said));
		Assert.Contains("sound: firesound1", said);
		said = game.Run("wait 5");
		Assert.Contains("particles: Explosion SubEmitter", said);
		Assert.Contains("ad: chartboost", said);
		Assert.Contains("ad: rate page", game.Run("tap ratebtn"));
		// Retry reloads scene 1. Two more Next calls and ten carrots then lead back to a finale,
		// where Home loads scene 0.
		Assert.Contains("scene 1 loaded", game.Run("tap retrybtn\nwait 0.1"));
		Assert.NotNull(Find("CarriageCare"));

		game.Next();
		game.Next();
		game.Run(Each("drag carrot{0} horse\nwait 2.2", 10) + "wait 5");
		Assert.Contains("scene 0 loaded", game.Run("tap homebtn\nwait 0.1"));
		Assert.NotNull(Find("playbtn"));
	}

	[Fact]
	public void Feedback_AVoiceAndTaskParticlesForEachTarget_TaskCompleteParticlesForTheTool()
	{
		var game = new Game();
		game.Run(Play);
		game.Next();
		// A single dust gives a voice and subpar1 particles but no task-complete particles. The
		// four dusts, dust1 dragged again among them, then give finaltaskparticles.
		string said = game.Run("tap btn1\nwait 1.2\ndrag churcha dust1 12");
		Assert.Matches("sound: voice[1-5]", said);
		Assert.Contains("particles: subpar1", said);
		Assert.DoesNotMatch("finaltaskparticles", said);
		said = game.Run(Each("drag churcha dust{0} 12", 4));
		Assert.Matches("particles: finaltaskparticles[1-5]", said);
	}

	[Fact]
	public void Drag_FollowsThePointerAndRaisesItsEvents()
	{
		var game = new Game();
		// Drag is added to the title at run time, so its handlers can only be hooked after a frame
		// has passed.
		game.Run("wait 4\nadd title Drag\nwait 0.1");
		var drag = Find("title").GetComponent<Drag>();
		var seen = new List<string>();
		drag.ActionDownEvent += () => seen.Add("down");
		drag.ActionMoveEvent += () => seen.Add("move");
		drag.ActionUpEvent += () => seen.Add("up");
		// The title must end exactly at the rate button's position, with "down" raised first and
		// "up" last.
		game.Run("drag title ratebtn");
		Assert.Equal(Pos("ratebtn"), Pos("title"));
		Assert.Equal("down", seen.First());
		Assert.Contains("move", seen);
		Assert.Equal("up", seen.Last());
	}

	[Fact]
	public void Effects_PulseBobNudgeSpinAndScroll()
	{
		var game = new Game();
		// Each effect is put on an unrelated object. The checks at 0.3 s catch each one
		// mid-motion, and those at 1 s check where the rotations and the scroll have reached.
		game.Run("wait 4\nadd yes ButtonEffect\nadd no FBE\nadd rate LeftArrowEffect\nadd ExitDialog DownArrowEffect\n"
			+ "add MainMenu Rotation\nadd bgsound LoopRotate\nadd title ScrollScript\nwait 0.3");
		Assert.True(Find("yes").transform.localScale.x > 1);
		Assert.True(Find("no").transform.localScale.x < 1 && Find("no").transform.localScale.y > 1);
		Assert.InRange(Pos("rate").x, 10.01, 10.2);
		Assert.InRange(Pos("ExitDialog").y, -0.2, -0.01);
		game.Run("wait 0.7");
		Near(-15, Find("MainMenu").transform.localEulerAngles.z, 0.5);
		Near(-45, Find("bgsound").transform.localEulerAngles.z, 0.5);
		Near(-3, Pos("title").x, 0.1);
	}
}

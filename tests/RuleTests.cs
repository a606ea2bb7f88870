/*
 * Checks the rules the jobs rest on, each on a fresh Game: the menu skipping music and intro
 * already under way, how splitNumber picks digits, and how the hammer, welder, soap, shower and
 * carrots count and stop. Stages before the one under test are played with Game's scripts. The
 * tests then read counters, colliders, alpha and positions directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules that the jobs rest on: what counts as done, when a tool finishes, bounds and branches.</summary>
public class RuleTests
{
	[Fact]
	public void Menu_MusicThatPlaysIsNotRestarted_AndADoneIntroIsNotRepeated()
	{
		var game = new Game();
		// Music already playing and a ButtonEffect already on the play button mean no bgsound line
		// is printed, and the title stays at y 6 instead of reaching 1.
		Find("bgsound").GetComponent<AudioSource>().Play();
		Find("playbtn").AddComponent<ButtonEffect>();
		string said = game.Run("wait 4");
		Assert.DoesNotContain("sound: bgsound", said);
		Near(6, Pos("title").y);
	}

	[Fact]
	public void SplitNumber_KeepsTheLastNumberInAName_OrThePreviousOneWhereThereIsNone()
	{
		// splitNumber keeps the last run of digits, so "a1b22" gives "22". "mud", which has no
		// digits, gives "22" again, the result of the call before on the same component.
		var o = new GameObject("probe");
		var carriage = o.AddComponent<CollisionScript>();
		var horse = o.AddComponent<CollisionScriptForHorse>();
		Assert.Equal("3", carriage.splitNumber("backtyre3"));
		Assert.Equal("22", carriage.splitNumber("a1b22"));
		Assert.Equal("22", carriage.splitNumber("mud"));
		Assert.Equal("4", horse.splitNumber("hoof4"));
		Assert.Equal("12", horse.splitNumber("x3y12"));
	}

	[Fact]
	public void Hammer_APartIsHitOnce_AndTheHammerGoesBackToBeDraggedAgain()
	{
		var game = new Game();
		game.Run(Play + "tap btn1\nwait 1.2");
		// A second drag onto bstand1 prints nothing and hammercount stays 1. The hammer returns to
		// (4.5, 1.5, 0) with both colliders on, ready to be dragged again.
		string said = game.Run("drag hammer bstand1\nwait 1.5\ndrag hammer bstand1\nwait 1.5");
		Assert.Single(Lines(said), "fixed bstand1");
		Assert.Equal(1, Find("CarriageCare").GetComponent<CarriageCare>().hammercount);
		Assert.Equal(new Vector3(4.5f, 1.5f, 0), Pos("hammer"));
		Assert.True(Find("hammer").GetComponent<BoxCollider>().enabled && Find("hcollider").GetComponent<BoxCollider>().enabled);
		Assert.NotNull(Find("hammer").GetComponent<CarriageCareDrag>());
	}

	[Fact]
	public void Welder_FadesOnlyWhileHeldOnACrack_StopsWhenItLeaves_StaysInBounds_FinishesOnTheSixth()
	{
		var game = new Game();
		game.Run(Play + Hammer + "tap btn2\nwait 1.2");
		var playing = new List<bool>();
		// Records on each move whether the welder's sound is playing. A false after the first true
		// shows that the sound stops once the welder leaves the crack.
		Find("welder").GetComponent<CarriageCareDrag>().ActionMoveEvent += () => playing.Add(Find("welder").GetComponent<AudioSource>().isPlaying);
		game.Run("drag welder crack1 2 0.5");
		Assert.Contains(false, playing.SkipWhile(p => !p));
		float alpha = Alpha("crack1");
		Assert.InRange(alpha, 0.4, 0.6);
		game.Run("wait 1");
		Assert.Equal(alpha, Alpha("crack1"));

		var seen = new List<Vector3>();
		Find("welder").GetComponent<CarriageCareDrag>().ActionMoveEvent += () => seen.Add(Pos("welder"));
		// Dragging toward btn1 must keep every move inside x -2.478638 to 5.78 and y -5.39 to
		// -0.7. The last move sits at the corner (-2.478638, -0.7), and after release the welder
		// rests at (4.25, -5.2).
		game.Run("drag welder btn1");
		Assert.All(seen, p => Assert.True(p.x >= -2.478638f && p.x <= 5.78f && p.y >= -5.39f && p.y <= -0.7f));
		Assert.Equal(new Vector3(-2.478638f, -0.7f, 0), seen.Last());
		Assert.Equal(new Vector3(4.25f, -5.2f, 0), Pos("welder"));

		game.Run(Each("drag welder crack{0} 1 2.5", 5));
		Assert.Equal("", LiveButtons(6));
		Assert.NotNull(Find("welder").GetComponent<CarriageCareDrag>());
		game.Run("drag welder crack6 1 2.5\nwait 1");
		Assert.Equal("btn3", LiveButtons(6));
	}

	[Fact]
	public void Soap_ABubbleCountsOnceWhenFullyLathered_FiveFinish_TheShowerRaisesTheMatchingSplashInBounds()
	{
		var game = new Game();
		game.Run(Play + Hammer + Welder + Bottle);
		var brush = Find("brush").GetComponent<CollisionScript>();
		// Ten units of brushing bring bubble1 to full alpha, yet it is not counted. Three more
		// disable its collider and count it once.
		game.Run("drag brush bubble1 10");
		Assert.InRange(Alpha("bubble1"), 0.99, 1.01);
		Assert.True(Find("bubble1").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0, brush.noOfcracks);
		game.Run("drag brush bubble1 3");
		Assert.False(Find("bubble1").GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, brush.noOfcracks);

		game.Run("drag brush bubble2 12\ndrag brush bubble3 12\ndrag brush bubble4 12");
		Assert.NotNull(Find("brush"));
		Assert.Equal(4, brush.noOfcracks);
		Assert.Equal("", LiveButtons(6));
		game.Run("drag brush bubble5 12\nwait 1");
		Assert.Equal("btn5", LiveButtons(6));

		// Three units of shower on bubble3 move its alpha to 0.7 and splash3's to 0.3, while the
		// other splashes stay at 0. The shower is also bounded at (-5, -0.69) and rests at (1.75,
		// -3, 0).
		game.Run("tap btn5\nwait 1.2\ndrag shower bubble3 3");
		Near(0.7, Alpha("bubble3"));
		Near(0.3, Alpha("splash3"));
		Assert.All(new[] { 1, 2, 4, 5 }, i => Assert.Equal(0, Alpha("splash" + i)));
		var seen = new List<Vector3>();
		Find("shower").GetComponent<CarriageCareDrag>().ActionMoveEvent += () => seen.Add(Pos("shower"));
		game.Run("drag shower splash1");
		Assert.Equal(new Vector3(-5f, -0.69f, 0), seen.Last());
		Assert.Equal(new Vector3(1.75f, -3, 0), Pos("shower"));
	}

	[Fact]
	public void Carrots_AnEatenOneIsUntaggedAndTheOthersAreLiveAgain()
	{
		var game = new Game();
		game.Run(Play);
		game.Next();
		game.Next();
		game.Run("drag carrot1 horse\nwait 0.5");
		// The eaten carrot loses its tag. Carrot2's collider, switched off by hand, is on again
		// after 2 s, and noitems reads 2 after one carrot.
		Assert.Equal("Untagged", Find("carrot1").tag);
		Find("carrot2").GetComponent<BoxCollider>().enabled = false;
		game.Run("wait 2");
		Assert.True(Find("carrot2").GetComponent<BoxCollider>().enabled);
		Assert.Equal(2, Find("Final").GetComponent<Final>().noitems);
	}
}

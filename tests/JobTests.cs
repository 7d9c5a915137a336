/*
 * Plays levels through Commands as a player would and checks the scene and the printed lines that
 * result. xUnit makes a new JobTests for each test, and its constructor makes a new Commands,
 * which empties the scene and loads level 4 while output is already captured. GameManager.Instance
 * is not reset between tests, so tests that depend on its flags or timer set them first. At and
 * Toppings see only active objects, while Panels sees inactive ones too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, driven through the example's command runner as a player would. The engine stand-in and
/// GameManager are shared by the whole run, so these tests stay in one class and run one at a time.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Output builds up over the whole test. Run returns all of it so far, not just its own lines,
	/// so a Contains check can match something printed earlier.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	readonly Commands commands;

	public JobTests ()
	{
		// Redirected before Commands is made so the level 4 load's line is captured too.
		Console.SetOut (output);
		commands = new Commands ();
	}

	string Run (params string[] lines)
	{
		foreach (var line in lines)
			commands.Run (line);
		return output.ToString ();
	}

	static Transform At (string name)
	{
		// A name that is missing or inactive throws a NullReferenceException here.
		return GameObject.Find (name).transform;
	}

	static int Toppings ()
	{
		// Only toppings on the treat count; one dropped on Ship2 becomes its child instead.
		return At ("Parent_New").childCount;
	}

	static bool[] Disarmed ()
	{
		var game = GameManager.Instance;
		// True means disarmed, the opposite of the armed list Commands.State prints.
		return new[] { game.Inst_candy, game.Inst_sprinkel, game.Inst_letter, game.Inst_face };
	}

	static bool[] Panels ()
	{
		// Goes through the scene list, since Find can't see an inactive panel.
		return new[] { "Panel1", "Panel2", "Panel3", "Panel4" }.Select (name => PlayerLoop.scene.First (o => o.name == name).activeSelf).ToArray ();
	}

	/// <summary>
	/// Waits until Ship2 is inside the rectangle, then taps just left of its middle.
	/// </summary>
	void TapOnShip ()
	{
		// The ship's centre is at screen x 300 + 100 × x, so 240 + 100 × x taps 0.6 units left of
		// it, inside its half-width of 1. y 509 is world 0.09, by the ship's built y. For a ship
		// at x 0 this is "tap 240 509".
		Run ("wait 3");
		Run ("tap " + (int)(240 + 100 * At ("Ship2").position.x) + " 509");
	}

	[Fact]
	public void PickingAShapeSetsItsSpriteAndThePick ()
	{
		Run ("press Shapes 3");
		Assert.Equal ("Shape3", At ("Shape").GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal (3, GameManager.Instance.Select_Shapes);
	}

	[Theory]
	[InlineData (1, 0.7f)]
	[InlineData (2, 0.8f)]
	[InlineData (7, 0.8f)]
	[InlineData (6, 0.9f)]
	[InlineData (3, 1f)]
	public void PickingAStickScalesItByTheShape (int shape, float scale)
	{
		// "wait 1" runs 30 frames so the stick's scale can settle before the three-decimal check.
		Run ("press Shapes " + shape, "press Sticks 2", "wait 1");
		Assert.Equal (scale, At ("Stick").localScale.x, 3);
		Assert.Equal ("stick-2", At ("Stick").GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal (2, GameManager.Instance.Select_Stick);
	}

	[Theory]
	[InlineData (1, "Select_Candy", "Candy2(Clone)", "Particle6")]
	[InlineData (2, "Select_Sprinkel", "Sprinkle2(Clone)", "Particle5")]
	[InlineData (3, "Select_Letter", "Letter2(Clone)", "Particle6")]
	[InlineData (4, "Select_Face", "Face2(Clone)", "Particle4")]
	public void ArmingAToppingPlacesThatKindOnly (int panel, string select, string placed, string particles)
	{
		Run ("load 5", "press Select_Item " + panel, "press " + select + " 2");
		// For panel 2 the expected flags are true, false, true, true: only the picked kind is
		// armed.
		Assert.Equal (Enumerable.Range (1, 4).Select (i => i != panel), Disarmed ());
		Assert.Contains ("particles: " + particles, Run ("tap 300 500"));
		Assert.Equal (placed, At ("Parent_New").GetChild (0).gameObject.name);
	}

	[Theory]
	[InlineData (1, 0.9f)]
	[InlineData (4, 1f)]
	public void OpeningDecoratingFollowsThePicksDisarmsAndBringsTheBackgroundsIn (int shape, float scale)
	{
		var game = GameManager.Instance;
		// Arms every kind first, so the disarm on load shows whatever earlier tests left.
		game.Inst_candy = game.Inst_sprinkel = game.Inst_letter = game.Inst_face = false;
		Run ("press Shapes " + shape, "press Sticks 2", "load 5", "wait 2.5");
		Assert.Equal ("Shape" + shape + "-1", At ("Shape").GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal ("stick-2", At ("Stick").GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal (scale, At ("Shape").localScale.x, 3);
		Assert.Equal (new[] { true, true, true, true }, Disarmed ());
		Assert.Equal (1, At ("Bg4").localScale.x, 3);
		Assert.Equal (10, GameObject.Find ("Particle4").renderer.sortingOrder);
		// Ship2 is built at x 4.5, so this checks that it came in.
		Assert.True (At ("Ship2").position.x < 2.5f);
	}

	[Fact]
	public void SwitchingPanelsShowsThatPanelOnlyAndDisarms ()
	{
		Run ("load 5", "press Select_Item 2", "press Select_Sprinkel 1", "press Select_Item 3");
		Assert.Equal (new[] { false, false, true, false }, Panels ());
		Assert.Equal (new[] { true, true, true, true }, Disarmed ());
		// Select_Item 9 names no panel: panel 3 is expected to stay shown, and the tap after it to
		// place nothing.
		Run ("press Select_Letter 1", "press Select_Item 9", "tap 300 500");
		Assert.Equal (new[] { false, false, true, false }, Panels ());
		Assert.Equal (0, Toppings ());
	}

	[Fact]
	public void TapsPlaceOnlyInsideTheRectangleAndNotOnAPlacedTopping ()
	{
		// These taps fall at world x -1.69 and 1.71 and at y -3.13 and 1.6, each just outside
		// where taps place.
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1", "tap 131 500", "tap 471 500", "tap 300 187", "tap 300 660");
		Assert.Equal (0, Toppings ());
		// The second tap is 0.1 units right of the first, inside the 0.5-unit box of a topping
		// placed there, so it adds nothing.
		Run ("tap 300 300", "tap 310 300");
		Assert.Equal (1, Toppings ());
	}

	[Fact]
	public void AToppingDroppedOnTheShipRidesAlongWithoutDrag ()
	{
		Run ("load 5", "press Select_Item 4", "press Select_Face 1");
		TapOnShip ();
		var ship = At ("Ship2");
		var topping = ship.GetChild (0);
		Assert.Equal (0, Toppings ());
		Assert.Null (topping.GetComponent<Drag> ());
		Assert.Equal (3, topping.gameObject.renderer.sortingOrder);
		// Moving Ship2 moves its children by the same amount, so the gap should hold while it
		// sails.
		var gap = topping.position.x - ship.position.x;
		Run ("wait 1");
		Assert.True (ship.position.x < 1);
		Assert.Equal (gap, topping.position.x - ship.position.x, 3);
	}

	[Fact]
	public void TheTenthPlacementBringsNextInOnce ()
	{
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1");
		for (var i = 0; i < 9; i++)
			Run ("tap " + (160 + i % 5 * 70) + " " + (i < 5 ? 250 : 350));
		Run ("wait 1.5");
		Assert.Equal (4, At ("Next").position.x);
		// The tenth tap, world (1.4, -1.5), is the second row's last spot.
		Run ("tap 440 350", "wait 1.5");
		Assert.Equal (2.6f, At ("Next").position.x, 3);
		Assert.Equal (-2.7f, At ("Next").position.y, 3);
		// Putting Next back shows that an eleventh placement does not bring it in again.
		At ("Next").position = new Vector3 (4, -2.7f, 0);
		Run ("tap 300 450", "wait 1.5");
		Assert.Equal (11, Toppings ());
		Assert.Equal (4, At ("Next").position.x);
	}

	[Fact]
	public void DraggingKeepsTheGripClampsTheToppingAndHidesTheCursorWhileHeld ()
	{
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1", "tap 300 300");
		var topping = At ("Parent_New").GetChild (0);
		var drag = topping.GetComponent<Drag> ();
		var seen = new List<Vector3> ();
		var hidden = false;
		drag.ActionDownEvent += () => hidden = !Screen.showCursor;
		drag.ActionMoveEvent += () => seen.Add (topping.position);
		// With the topping at the first tap, world (0, -2), the grip is 0.1 units right of its
		// centre. The pointer moves 0.4 right and 0.5 up, so a kept grip ends at (0.4, -1.5).
		Run ("drag 310 300 350 350");
		Assert.Equal (0.4f, topping.position.x, 3);
		Assert.Equal (-1.5f, topping.position.y, 3);
		// Pulled towards world (3, -5). The last move report still shows x 3, while the position
		// after release is held inside the limits.
		Run ("drag 340 350 600 0");
		Assert.Equal (3, seen.Last ().x, 3);
		Assert.Equal (new Vector3 (1.622259f, -2.93f, 0), topping.position);
		// Starts at (1.62, -2.93), on the topping, and pulls towards world (-3, 5), the opposite
		// limits.
		Run ("drag 462 207 0 1000");
		Assert.Equal (new Vector3 (-1.71f, 1.37f, 0), topping.position);
		Assert.True (hidden);
		Assert.True (Screen.showCursor);
		Assert.Equal (1, Toppings ());
	}

	[Fact]
	public void ResetRemovesEveryToppingOnTheTreatAndTheShip ()
	{
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1", "tap 200 300", "tap 300 300", "tap 400 300");
		TapOnShip ();
		Run ("press Reset");
		Assert.Equal (0, Toppings ());
		Assert.Equal (0, At ("Ship2").childCount);
	}

	[Fact]
	public void PausingBlocksTapsAndThePauseButtonUntilResumed ()
	{
		// The centre tap and the ship tap both follow the pause, so neither should place anything.
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1", "press Paused_Fun", "wait 1", "tap 300 500");
		TapOnShip ();
		Assert.Equal (0, Toppings () + At ("Ship2").childCount);
		Assert.Equal (new[] { false, false, false, false }, Panels ());
		Assert.Equal (1, At ("P_Bg").localScale.x, 3);
		Assert.Contains ("Paused_Menu takes no press", Run ("press Paused_Fun"));
		// P_Resume_X is built with its button disabled, so Resume_Fun gets through only if pausing
		// enabled it.
		Run ("press Resume_Fun", "wait 1", "tap 300 300", "press Paused_Fun");
		Assert.Equal (1, Toppings ());
		Assert.False (GameObject.Find ("Paused_Menu").GetComponent<tk2dButton> ().enabled);
	}

	[Theory]
	[InlineData ("press Home_Fun", 0)]
	[InlineData ("press Back_Fun", 4)]
	[InlineData ("key escape", 4)]
	public void LeavingDecoratingDropsTheTreat (string command, int level)
	{
		Run ("load 5");
		var parent = GameObject.Find ("Parent");
		var printed = Run (command, "wait 1");
		Assert.Equal (level, Application.loadedLevel);
		// For level 0 Find gives null, which also passes. For level 4, Build makes a new Parent
		// only if no active one survived.
		Assert.NotSame (parent, GameObject.Find ("Parent"));
		Assert.Equal (command != "key escape", printed.Contains ("ad: Chartboost interstitial"));
	}

	[Theory]
	[InlineData (5, "Next", 6)]
	[InlineData (6, "Home1", 0)]
	[InlineData (6, "Replay1", 1)]
	public void ButtonsLoadTheirLevelAfterTheClick (int from, string button, int level)
	{
		// Not loaded after 18 frames (0.6 s) but loaded after 24 (0.8 s), so the delay lies
		// between.
		Run ("load " + from, "press " + button, "wait 0.6");
		Assert.Equal (from, Application.loadedLevel);
		Run ("wait 0.2");
		Assert.Equal (level, Application.loadedLevel);
		// Levels 0 and 1 build nothing, so a Parent there would have had to survive the load.
		Assert.Equal (level == 6, GameObject.Find ("Parent") != null);
	}

	[Fact]
	public void TheEndScreenFreezesTheToppingsAndStartsItsTweens ()
	{
		Run ("load 5", "press Select_Item 1", "press Select_Candy 1", "tap 300 500", "press Next");
		Assert.Contains ("ad: Chartboost interstitial", Run ("wait 2"));
		Assert.Null (At ("Parent_New").GetChild (0).GetComponent<Drag> ());
		// Text2 starts at scale 0; a value under 0.99 means it is still growing.
		Assert.InRange (At ("Text2").localScale.x, 0.9f, 0.99f);
		Assert.InRange (At ("Tree").rotation.eulerAngles.z, -3, -0.01f);
		Assert.True (At ("Ship2").position.x < 4);
		Assert.Equal (3, GameObject.Find ("Particle_1").renderer.sortingOrder);
	}

	[Fact]
	public void TappingTheEndScreenBringsTheButtonsInAndLeavesAMark ()
	{
		// Tap 100 900 is world (-2, 4). The sound check covers all output since the test began.
		Assert.DoesNotContain ("Eat_Sound", Run ("load 6", "tap 100 900", "wait 2"));
		Assert.Null (GameObject.Find ("DepthMask2(Clone)"));
		Assert.Equal (7, At ("Home").position.y);
		Run ("tap 350 400", "wait 2");
		// Tap 350 400 is world (0.5, -1), exactly where the mark is expected.
		Assert.Equal (new Vector3 (0.5f, -1, 0), At ("DepthMask2(Clone)").position);
		// Vector3's ToString rounds to two decimals, hence the text comparison.
		Assert.Equal ("(-1.73, 2.64, 0)", At ("Home").position.ToString ());
		Assert.Equal ("(0, 2.64, 0)", At ("Replay").position.ToString ());
		Assert.Equal ("(1.7, 2.64, 0)", At ("Rate_Us").position.ToString ());
	}

	[Fact]
	public void RateOpensTheStoreAddress ()
	{
		Assert.Contains ("open URL: https://play.google.com/store/apps/details?id=com.example.ice.candy.maker", Run ("load 6", "press Rate1"));
	}

	[Fact]
	public void AnInterstitialIsRequestedEverySixtySecondsOfPlay ()
	{
		GameManager.Instance.TimerObject = 60;
		GameManager.Instance.isAdReady = false;
		// Counts ad lines in all output so far, so each result is a running total: none after 59.9
		// s, one after 60.1 s, still one after 119.9 s, two after 120.2 s.
		Func<string, int> ads = lines => Run (lines.Split (',')).Split ("ad: AdMob interstitial").Length - 1;
		Assert.Equal (0, ads ("load 0,wait 59.9"));
		Assert.Equal (1, ads ("wait 0.2"));
		Assert.Equal (1, ads ("wait 59.8"));
		Assert.Equal (2, ads ("wait 0.3"));
	}

	[Fact]
	public void TheTreatAndTheSoundControllerLastAcrossALoad ()
	{
		var parent = GameObject.Find ("Parent");
		var sound = GameObject.Find ("SoundController");
		Run ("load 5");
		Assert.Same (parent, GameObject.Find ("Parent"));
		Assert.Same (sound, GameObject.Find ("SoundController"));
		// A level 4 object is expected to be gone after loading level 5.
		Assert.Null (GameObject.Find ("Shape_Select"));
	}
}

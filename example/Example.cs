// The start: does the Unity player's part for the game's scripts. It builds the objects that each
// level's scripts look up, runs the frames (30 a second) and feeds the player's taps, drags, key and
// button presses, one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each command sets the frame loop's input, runs the frames it needs and returns. show and state
/// only print. A line that fails to parse prints the usage line and changes nothing.
/// </summary>
public class Commands
{
	/// <summary>
	/// Printed whenever Run can't match a line: a word after the name isn't a number, or the
	/// command and its count of numbers fit no case.
	/// </summary>
	const string Usage = "usage: load N | tap X Y | drag X1 Y1 X2 Y2 | key escape | wait SECONDS | press METHOD [N] | show NAME | state";

	/// <summary>
	/// The methods that a scene's tk2dButton sends, by the button's object.
	/// </summary>
	static readonly Dictionary<string, string> Buttons = new Dictionary<string, string> {
		{ "Paused_Fun", "Paused_Menu" },
		{ "Resume_Fun", "P_Resume_X" }
	};

	/// <summary>
	/// Hands every line of standard input to one shared Commands, so the scene and frame time carry
	/// over from line to line.
	/// </summary>
	static void Main ()
	{
		var commands = new Commands ();
		string line;
		// ReadLine gives null at the end of input, which is the only way out of the loop.
		while ((line = Console.ReadLine ()) != null)
			commands.Run (line);
	}

	/// <summary>
	/// Makes the persistent SoundController object, then loads level 4.
	/// </summary>
	public Commands ()
	{
		// Clearing first lets a second Commands, as each test makes, start from an empty scene;
		// GameManager.Instance is not touched and carries over.
		PlayerLoop.Clear ();
		// Frame calls Builder at the end of any frame that applies a load, so it must be set
		// before the first load below.
		PlayerLoop.Builder = Build;
		// Made before the first frame so that frame gives it Awake and Start. The load applied at
		// the end of that same frame then removes every root object not marked kept.
		Make ("SoundController", 0, 0, typeof (SoundController));
		// LoadLevel only records the level. The frame below applies it after its own updates and
		// builds level 4, whose scripts get Awake and Start on the next frame run by a command.
		Application.LoadLevel (4);
		PlayerLoop.Frame ();
	}

	public void Run (string line)
	{
		// A null separator array splits on any whitespace, and dropping empty entries makes blank
		// lines and runs of spaces harmless.
		var words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// press, show and key carry a name in the second word, so their numbers begin at the
		// third: for "press Shapes 3", named is 2 and n holds 3.
		var named = words [0] == "press" || words [0] == "show" || words [0] == "key" ? 2 : 1;
		var n = new List<float> ();
		foreach (var word in words.Skip (named)) {
			float number;
			// Invariant culture keeps "0.5" a number in any locale.
			if (!float.TryParse (word, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				Console.WriteLine (Usage);
				return;
			}
			n.Add (number);
		}
		// True when no number has a fraction, and also when there are none; load and press need it
		// because they cast to int.
		var whole = n.All (x => x == (int)x);
		// The key joins the command and its count of numbers, so "tap 300" becomes "tap 1" and
		// falls to the usage line.
		switch (words [0] + " " + n.Count) {
		case "load 1":
			if (!whole)
				goto default;
			Application.LoadLevel ((int)n [0]);
			PlayerLoop.Frame ();
			break;
		case "tap 2":
			// The first frame, with the button newly held, sends OnMouseDown to what the ray hits;
			// the second, released, sends OnMouseUp to it.
			Mouse (n [0], n [1], true);
			Mouse (n [0], n [1], false);
			break;
		case "drag 4":
			// Six held frames from start to end in fifths, the first being the press: "drag 310
			// 300 350 350" visits x 310, 318, 326, 334, 342, 350 with y rising by 10 each time.
			for (var i = 0; i <= 5; i++)
				Mouse (n [0] + (n [2] - n [0]) * i / 5, n [1] + (n [3] - n [1]) * i / 5, true);
			Mouse (n [2], n [3], false);
			break;
		case "key 0":
			if (words.Length != 2 || words [1] != "escape")
				goto default;
			// Escape is held for one frame only, so Input.GetKey sees it only in that frame's
			// Update calls.
			PlayerLoop.key = KeyCode.Escape;
			PlayerLoop.Frame ();
			PlayerLoop.key = KeyCode.None;
			break;
		case "wait 1":
			// Thirty frames a second, rounded: "wait 0.6" runs 18 frames, "wait 2.5" runs 75, and
			// zero or a negative time runs none.
			for (var i = 0; i < Math.Round (n [0] * 30); i++)
				PlayerLoop.Frame ();
			break;
		case "press 0":
		case "press 1":
			if (words.Length < 2 || !whole)
				goto default;
			Press (words [1], n.Select (x => (object)(int)x).ToArray ());
			break;
		case "show 0":
			if (words.Length != 2)
				goto default;
			Show (words [1]);
			break;
		case "state 0":
			State ();
			break;
		default:
			Console.WriteLine (Usage);
			break;
		}
	}

	/// <summary>
	/// The loop tells a press from held against the previous frame's value, so this one call makes
	/// a press, a drag step or a release.
	/// </summary>
	static void Mouse (float x, float y, bool held)
	{
		Input.mousePosition = new Vector3 (x, y, 0);
		PlayerLoop.held = held;
		PlayerLoop.Frame ();
	}

	/// <summary>
	/// Sends the method to the active behaviour in the scene that has it, as a scene's button does,
	/// then runs a frame.
	/// </summary>
	static void Press (string method, object[] args)
	{
		string button;
		// A method listed in Buttons goes through only while its button object is active and its
		// tk2dButton is enabled. A refused press runs no frame.
		if (Buttons.TryGetValue (method, out button) && !PlayerLoop.Active<tk2dButton> ().Any (b => b.enabled && b.gameObject.name == button)) {
			Console.WriteLine (button + " takes no press now");
			return;
		}
		// Behaviours are tried in scene order, unstarted ones included. The first enabled one with
		// a method of that name and argument count takes it. Call reports true even when the
		// method threw, so a frame still follows.
		foreach (var b in PlayerLoop.Active<MonoBehaviour> ()) {
			if (b.enabled && PlayerLoop.Call (b, method, args)) {
				PlayerLoop.Frame ();
				return;
			}
		}
		Console.WriteLine ("no active script has " + method + " taking " + args.Length + " number(s)");
	}

	static void Show (string name)
	{
		// Unlike GameObject.Find, this sees inactive objects too, and only direct children are
		// listed.
		var shown = PlayerLoop.scene.FirstOrDefault (o => o.name == name);
		if (shown == null) {
			Console.WriteLine ("no object " + name);
			return;
		}
		Console.WriteLine (Describe (shown));
		for (var i = 0; i < shown.transform.childCount; i++)
			Console.WriteLine ("  child " + Describe (shown.transform.GetChild (i).gameObject));
	}

	static string Describe (GameObject shown)
	{
		var t = shown.transform;
		var text = shown.name + (shown.activeInHierarchy ? ": active" : ": inactive") + ", position " + t.position + ", scale " + t.localScale + ", rotation " + t.rotation.eulerAngles;
		if (shown.GetComponent<tk2dSprite> () != null)
			text += ", sprite " + shown.GetComponent<tk2dSprite> ().spriteName;
		if (shown.renderer != null)
			text += ", order " + shown.renderer.sortingOrder;
		// Only Behaviour components are listed, so colliders, cameras and scripts appear, while
		// Renderer, AudioSource, ParticleSystem and Transform don't.
		foreach (var b in shown.GetComponents<Behaviour> ())
			text += ", " + b.GetType ().Name + (b.enabled ? "" : " (disabled)");
		return text;
	}

	static void State ()
	{
		var game = GameManager.Instance;
		var armed = new List<string> ();
		// A kind counts as armed while its Inst_ flag is false.
		if (!game.Inst_candy)
			armed.Add ("candy");
		if (!game.Inst_sprinkel)
			armed.Add ("sprinkle");
		if (!game.Inst_letter)
			armed.Add ("letter");
		if (!game.Inst_face)
			armed.Add ("face");
		Console.WriteLine ("level " + Application.loadedLevel + ", shape " + game.Select_Shapes + ", stick " + game.Select_Stick + ", colour " + game.Select_Color2
			+ ", candy " + game.Candy + ", sprinkle " + game.Sprinkel + ", letter " + game.Letter + ", face " + game.Face
			+ ", armed " + (armed.Count == 0 ? "nothing" : string.Join (" and ", armed)) + ", ad ready " + game.isAdReady
			+ ", ad timer " + game.TimerObject.ToString ("0.0", CultureInfo.InvariantCulture) + ", cursor " + (Screen.showCursor ? "shown" : "hidden"));
	}

	/// <summary>
	/// Components go on in the given order, each after any it requires through RequireComponent.
	/// </summary>
	static GameObject Make (string name, float x, float y, params Type[] parts)
	{
		var made = new GameObject (name);
		made.transform.position = new Vector3 (x, y, 0);
		foreach (var part in parts)
			made.AddComponent (part);
		return made;
	}

	static GameObject Hidden (string name, float x, float y)
	{
		var made = Make (name, x, y);
		made.transform.localScale = new Vector3 ();
		return made;
	}

	static GameObject[] Prefabs (string kind)
	{
		var prefabs = new GameObject[3];
		for (var i = 0; i < prefabs.Length; i++) {
			// PlayerLoop.Prefab takes each one out of the scene: it is never found, hit, updated
			// or removed by a load, and Instantiate puts "(Clone)" copies into the scene.
			prefabs [i] = PlayerLoop.Prefab (Make (kind + (i + 1), 0, 0, typeof (Drag), typeof (Renderer)));
			prefabs [i].tag = "Item";
			// No BoxCollider is added by name, so this one must come with Drag through
			// RequireComponent. The 0.5-unit square is what a tap or drag on a placed copy has to
			// hit.
			prefabs [i].GetComponent<BoxCollider> ().size = new Vector3 (0.5f, 0.5f, 1);
		}
		return prefabs;
	}

	/// <summary>
	/// Builds the objects that levels 4, 5 and 6 look up, with Parent where none is kept from before.
	/// Other levels are left empty.
	/// </summary>
	static bool Build (int level)
	{
		if (level < 4 || level > 6)
			return false;
		// At z -10, rays start 10 units in front of z 0, so every box built here gets a positive
		// depth in Physics.Raycast.
		Make ("Main Camera", 0, 0, typeof (Camera)).transform.position = new Vector3 (0, 0, -10);
		// Find sees only active objects. A Parent that outlived the load keeps its Stick, Shape
		// and Parent_New children, and with them the treat.
		if (GameObject.Find ("Parent") == null) {
			var parent = Make ("Parent", 0, 0, typeof (Candy_Controller1)).transform;
			Make ("Stick", 0, -2.5f, typeof (tk2dSprite), typeof (Renderer)).transform.parent = parent;
			Make ("Shape", 0, 0, typeof (tk2dSprite), typeof (Renderer)).transform.parent = parent;
			Make ("Parent_New", 0, 0).transform.parent = parent;
		}
		if (level == 4) {
			Make ("Shape_Select", 0, 0, typeof (Shape_Select));
			Make ("Stick_Select1", 0, 0, typeof (Stick_Select1));
			Make ("Particle_Ice", 0, 0, typeof (ParticleSystem));
			Make ("Particle_Ice2", 0, 0, typeof (ParticleSystem));
			Make ("Slect_Sound", 0, 0, typeof (AudioSource));
			Make ("Next", 4, -2.7f);
		} else if (level == 5) {
			var scene = Make ("Scene5", 0, 0, typeof (Scene5)).GetComponent<Scene5> ();
			var bg = Make ("Bg", 0, 0, typeof (BoxCollider));
			// Depths from the camera: Bg at z 2 with depth 1 gives 2 - 0.5 + 10 = 11.5, and Ship2
			// at z 1 gives 10.5. Where they overlap, the ship wins.
			bg.transform.position = new Vector3 (0, 0, 2);
			// 6 by 10 units covers the whole 600 by 1000 pixel screen.
			bg.GetComponent<BoxCollider> ().size = new Vector3 (6, 10, 1);
			scene.Ship2 = Make ("Ship2", 0, 0, typeof (BoxCollider));
			// x 4.5 lies beyond the right edge of the view, which spans x -3 to 3.
			scene.Ship2.transform.position = new Vector3 (4.5f, 0.09291908f, 1);
			scene.Ship2.tag = "Ship";
			scene.Ship2.GetComponent<BoxCollider> ().size = new Vector3 (2, 1, 1);
			scene.Panel1 = Make ("Panel1", 0, -4, typeof (Slect_Candy));
			scene.Panel2 = Make ("Panel2", 0, -4, typeof (Slect_Sprinkal));
			scene.Panel3 = Make ("Panel3", 0, -4, typeof (Slect_Letters));
			scene.Panel4 = Make ("Panel4", 0, -4, typeof (Slect_Face));
			// Panels start inactive, so GameObject.Find can't see them until shown.
			foreach (var panel in new[] { scene.Panel1, scene.Panel2, scene.Panel3, scene.Panel4 })
				panel.SetActive (false);
			scene.Canday = Prefabs ("Candy");
			scene.Sprinkel = Prefabs ("Sprinkle");
			scene.Letters = Prefabs ("Letter");
			scene.Faces = Prefabs ("Face");
			for (var i = 1; i <= 3; i++) {
				Make ("Particle" + (i + 3), 0, 0, typeof (ParticleSystem), typeof (Renderer));
				Make ("Click_Sound" + i, 0, 0, typeof (AudioSource));
			}
			Hidden ("P_Bg", 0, 0);
			// Press checks these two buttons through Buttons.
			Make ("Paused_Menu", 2.5f, 4.5f, typeof (tk2dButton));
			Make ("P_Resume_X", 1, 1, typeof (tk2dButton)).GetComponent<tk2dButton> ().enabled = false;
			Make ("Next", 4, -2.7f);
			scene.Bg1 = Hidden ("Bg1", 0, 0);
			scene.Bg2 = Hidden ("Bg2", 0, 0);
			scene.Bg3 = Hidden ("Bg3", 0, 0);
			scene.Bg4 = Hidden ("Bg4", 0, 0);
		} else {
			var scene = Make ("Scene6", 0, 0, typeof (Scene6)).GetComponent<Scene6> ();
			scene.Text2 = Hidden ("Text2", 0, 3.5f);
			// y 7 is above the top of the view, which ends at y 5.
			scene.Home = Make ("Home", -1.73f, 7);
			scene.Replay = Make ("Replay", 0, 7);
			scene.Rate_Us = Make ("Rate_Us", 1.7f, 7);
			scene.Ship2 = Make ("Ship2", 4.5f, 0.09291908f);
			scene.Tree = Make ("Tree", -2.5f, -3);
			for (var i = 1; i <= 3; i++)
				Make ("Particle_" + i, 0, 0, typeof (ParticleSystem), typeof (Renderer));
			Make ("Click_Sound", 0, 0, typeof (AudioSource));
			Make ("Eat_Sound", 0, 0, typeof (AudioSource));
			Make ("DepthMask2", 0, 0);
		}
		return true;
	}
}

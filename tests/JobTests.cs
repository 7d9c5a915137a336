using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs, driven through the example's command runner as a player would. The engine stand-in and
/// GameManager are shared by the whole run, so these tests run one at a time.
/// </summary>
public class JobTests
{
	readonly StringWriter output = new StringWriter ();

	readonly Commands commands;

	public JobTests ()
	{
		Console.SetOut (output);
		commands = new Commands ();
	}

	string Run (params string[] lines)
	{
		foreach (var line in lines)
			commands.Run (line);
		return output.ToString ();
	}

	[Fact]
	public void PickingAShapeSetsItsSpriteAndThePick ()
	{
		Run ("press Shapes 3");
		Assert.Equal ("Shape3", GameObject.Find ("Shape").GetComponent<tk2dSprite> ().spriteName);
		Assert.Equal (3, GameManager.Instance.Select_Shapes);
	}
}

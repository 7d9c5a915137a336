// Stand-in for 2D Toolkit (tk2d), written from what the game's scripts call: a sprite keeps the name it
// is set to, and a button is a behaviour that example/ presses only while it is enabled.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;

	public void SetSprite (string newName)
	{
		spriteName = newName;
	}
}

public class tk2dButton : MonoBehaviour
{
}

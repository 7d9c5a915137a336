/*
 * Holds selections and flags shared between scenes in one instance, created lazily on first
 * access. Because it is a plain class and not a component, it belongs to no scene and keeps its
 * values across scene loads.
 */
using UnityEngine;

public class GameManager
{
	private static GameManager instance;

	private GameManager ()
	{
		
	}

	public static GameManager Instance {
		get {
			if (instance == null)
				instance = new GameManager ();
			
			return instance;
		}
	}

	public int Select_Shapes = 6;

	public int Select_Color2 = 1;

	public int Select_Stick = 1;

	public int Select_One, Candy, Face, Sprinkel, Letter;

	public bool Inst_candy, Inst_sprinkel, Inst_letter, Inst_face;

	public bool AudioPlay = false;

	public bool isAdReady = false;

	public float TimerObject = 60.0f;
	
	public bool Change_Sprite = false;
	
	public int i_isShap = 0;
	
}

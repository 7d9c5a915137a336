/*
 * Stores the 1-based candy pick and arms only candy for placement in Scene5, by clearing its flag
 * and setting the other three.
 */
using UnityEngine;

public class Slect_Candy : MonoBehaviour
{
	public void Select_Candy (int candy)
	{
			GameManager.Instance.Candy = candy;
		
				GameManager.Instance.Inst_candy = false;
			
				GameManager.Instance.Inst_sprinkel = true;
				
				GameManager.Instance.Inst_face = true;
				
				GameManager.Instance.Inst_letter = true;
				
				GameObject.Find ("Click_Sound3").audio.Play ();
	}
}

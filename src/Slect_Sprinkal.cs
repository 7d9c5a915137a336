/*
 * Stores the 1-based sprinkle pick and arms only sprinkles for placement in Scene5, by clearing
 * its flag and setting the other three.
 */
using UnityEngine;

public class Slect_Sprinkal : MonoBehaviour
{
	public void Select_Sprinkel (int sprinkle)
	{
			GameManager.Instance.Sprinkel = sprinkle;
		
				GameManager.Instance.Inst_sprinkel = false;
			
				GameManager.Instance.Inst_candy = true;
				
				GameManager.Instance.Inst_face = true;
				
				GameManager.Instance.Inst_letter = true;
				
				GameObject.Find ("Click_Sound3").audio.Play ();
	}
}

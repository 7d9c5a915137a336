/*
 * Stores the 1-based letter pick and arms only letters for placement in Scene5, by clearing its
 * flag and setting the other three.
 */
using UnityEngine;

public class Slect_Letters : MonoBehaviour
{
	public void Select_Letter (int letter)
	{		
			GameManager.Instance.Letter = letter;
		
				GameManager.Instance.Inst_letter = false;
			
				GameManager.Instance.Inst_candy = true;
				
				GameManager.Instance.Inst_sprinkel = true;
				
				GameManager.Instance.Inst_face = true;	
			
				GameObject.Find ("Click_Sound3").audio.Play ();
	}
}

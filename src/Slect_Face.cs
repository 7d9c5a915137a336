/*
 * Stores the 1-based face pick and arms only faces for placement in Scene5, by clearing its flag
 * and setting the other three.
 */
using UnityEngine;

public class Slect_Face : MonoBehaviour
{
	public void Select_Face (int face)
	{
			GameManager.Instance.Face = face;
		
				GameManager.Instance.Inst_face = false;
			
				GameManager.Instance.Inst_sprinkel = true;
				
				GameManager.Instance.Inst_candy = true;
				
				GameManager.Instance.Inst_letter = true;
				
			GameObject.Find ("Click_Sound3").audio.Play ();
	}
}

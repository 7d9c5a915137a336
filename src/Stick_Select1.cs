/*
 * Handles a stick pick. It plays the select sound and effect, stores the number, swaps the Stick
 * sprite to "stick-" plus the number, and slides Next in to x 2.55. The stick is first collapsed
 * to zero, then grown to a size that depends on the shape already chosen.
 */
using UnityEngine;

public class Stick_Select1 : MonoBehaviour
{
	public void Sticks (int Stick)
	{
				GameObject.Find ("Slect_Sound").audio.Play ();
	
				GameObject.Find ("Stick").transform.localScale = new Vector2 (0, 0);
		
				// Shape 1 gives 0.7, shapes 2 and 7 give 0.8, shape 6 gives 0.9, and any other
				// shape gives 1; the default shape 6 therefore grows the stick to 0.9.
				if (GameManager.Instance.Select_Shapes == 1) {
						iTween.ScaleTo (GameObject.Find ("Stick"), iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
				} else if (GameManager.Instance.Select_Shapes == 2 || GameManager.Instance.Select_Shapes == 7) {	
						iTween.ScaleTo (GameObject.Find ("Stick"), iTween.Hash ("scale", new Vector3 (0.8f, 0.8f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
				} else if (GameManager.Instance.Select_Shapes == 6) {	
						iTween.ScaleTo (GameObject.Find ("Stick"), iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
				} else {
						iTween.ScaleTo (GameObject.Find ("Stick"), iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
				}
		
		
				GameObject.Find ("Particle_Ice2").particleSystem.Play ();
	
				GameManager.Instance.Select_Stick = Stick;
		
				GameObject.Find ("Stick").renderer.sortingOrder = 5;
	
				GameObject.Find ("Stick").GetComponent<tk2dSprite> ().SetSprite ("stick-" + GameManager.Instance.Select_Stick);
		
				iTween.MoveTo (GameObject.Find ("Next"), iTween.Hash ("x", 2.55f, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
	}		
}

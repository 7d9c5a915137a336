/*
 * Handles a shape pick. It stores the number in GameManager and collapses the Shape sprite to
 * zero. It then swaps the sprite to "Shape" plus the number, so 3 gives "Shape3" with no colour
 * part. Finally it grows the sprite back over 0.5 s and slides Next in.
 */
using UnityEngine;

public class Shape_Select : MonoBehaviour
{
	public void Shapes (int Shape)
	{
				GameObject.Find ("Particle_Ice").particleSystem.Play ();

				GameObject.Find ("Slect_Sound").audio.Play ();
		
				GameObject.Find ("Shape").transform.localScale = new Vector2 (0, 0);
		
				GameManager.Instance.Select_Shapes = Shape;
		
				GameObject.Find ("Shape").renderer.sortingOrder = 7;
		
				GameObject.Find ("Shape").GetComponent<tk2dSprite> ().SetSprite ("Shape" + GameManager.Instance.Select_Shapes);
		
				iTween.ScaleTo (GameObject.Find ("Shape"), iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
		
				iTween.MoveTo (GameObject.Find ("Next"), iTween.Hash ("x", 2.63f, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
	}
}

/*
 * Runs the finished-treat scene. It freezes the items carried under Parent_New, starts looping
 * title, ship and tree tweens, and shows an ad. A tap inside the play box plays a sound, moves the
 * title away and brings in the Home, Replay and Rate buttons. Home and Replay wait 0.7 s for their
 * click, destroy Parent, then load build index 0 or 1.
 */
using UnityEngine;
using System.Collections;

public class Scene6 : MonoBehaviour
{
	public Vector3 Position;
		
	public GameObject Text2,Home,Replay,Rate_Us;
		
	public GameObject  Ship2, Tree;
		
	/// <summary>
	/// Target z angle in degrees for the tree's ping-pong sway; by default the tree rocks between
	/// its start angle and -3.
	/// </summary>
	public float rotate = -3f;
	void Start ()
	{
		GameObject.Find ("Particle_1").renderer.sortingOrder = 3;
		
		GameObject.Find ("Particle_2").renderer.sortingOrder = 3;
		
		GameObject.Find ("Particle_3").renderer.sortingOrder = 3;
		
		if (GameObject.Find ("Parent_New").transform.childCount >= 0) {	
			
				// Removes only the Drag component from each placed item, so the items stay visible
				// but can no longer be moved.
				for (var i = 0; i < GameObject.Find ("Parent_New").transform.childCount; i++) {	
			
						Destroy (GameObject.Find ("Parent_New").transform.GetChild (i).gameObject.GetComponent<Drag>());
			
				}
		
		}
	
		iTween.ScaleTo (Text2, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
	
		iTween.MoveTo (Ship2, iTween.Hash ("x", -4.53f, "y", 0.09291908f, "time", 10f, "easetype", iTween.EaseType.linear, "looptype", "loop"));
		
		iTween.RotateTo (Tree, iTween.Hash ("z", rotate, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", "pingpong"));
				
		StartCoroutine ("Text_Scale");
	
		AdsHandler.Instance.ShowChartboost ();
	}
	
	/// <summary>
	/// Starts the title's endless pulse 1 s in, once its 0.5 s pop-in, delayed by 0.5 s, has
	/// finished.
	/// </summary>
	IEnumerator Text_Scale ()
	{	
			
			yield return new WaitForSeconds (1);
				iTween.ScaleTo (Text2, iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.9f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", "pingpong"));
	}
	
	private void Home1 ()
	{
		GameObject.Find ("Click_Sound").audio.Play ();

			StartCoroutine ("home");
		
	}

		IEnumerator home ()
		{
		
				yield return new WaitForSeconds (0.7f);
				Destroy (GameObject.Find ("Parent"));
				
				Application.LoadLevel (0);
		}
		
		private void Replay1 ()
	{
		GameObject.Find ("Click_Sound").audio.Play ();

			StartCoroutine ("replay");
	}

		IEnumerator replay ()
		{
		
				yield return new WaitForSeconds (0.7f);
				Destroy (GameObject.Find ("Parent"));
		
				Application.LoadLevel (1);
		}
		
		private void Rate1 ()
	{
			// OpenURL hands the address to the platform, which opens it outside the game.
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.ice.candy.maker");

	}
	
	void Update ()
	{
	
			if (Input.GetMouseButtonDown (0)) {
		
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
				Position = new Vector3 (ray.origin.x, ray.origin.y, 0);
		
				// This is the same open box that Scene5 uses for placement: x in (-1.68, 1.70) and
				// y in (-3.12, 1.59).
				if (ray.origin.x > -1.68f) {
					
						if (ray.origin.x < 1.70f) {
							
								if (ray.origin.y > -3.12f) {
								
										if (ray.origin.y < 1.59f) {
										
												GameObject.Find ("Eat_Sound").audio.Play ();
											
												iTween.MoveTo (Text2, iTween.Hash ("y", 7.6462877, "time", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
								 
												// The buttons arrive 0.5, 0.7 and 1.0 s after the
												// tap, then each one pulses with its own period and
												// easing.
												iTween.MoveTo (Home, iTween.Hash ("x", -1.732486f,"y", 2.64, "time", 0.7f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
								
												iTween.MoveTo (Replay, iTween.Hash ("x", 0f,"y", 2.64, "time", 0.7f, "delay", 0.7f, "easetype", iTween.EaseType.easeOutBounce));
								
												iTween.MoveTo (Rate_Us, iTween.Hash ("x", 1.695189f,"y", 2.64, "time", 0.7f, "delay", 1f, "easetype", iTween.EaseType.easeOutBounce));

												iTween.ScaleTo (Home, iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.7f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", "pingpong"));
								
												iTween.ScaleTo (Replay, iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.6f, "easetype", iTween.EaseType.easeInElastic, "looptype", "pingpong"));
								
												iTween.ScaleTo (Rate_Us, iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.8f, "easetype", iTween.EaseType.easeInExpo, "looptype", "pingpong"));
										
												// Nothing prevents repeats: every tap in the box
												// replays the tweens and leaves another copy of
												// DepthMask2 at the tap point.
												Instantiate (GameObject.Find ("DepthMask2"), Position, Quaternion.identity);
										
										}
								}
								
						}
				}
		}
		}
}

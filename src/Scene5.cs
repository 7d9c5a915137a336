/*
 * Runs the decorating scene. It rebuilds the chosen stick and shape sprites, animates the
 * background in, and on each tap inside a fixed box places a copy of whichever topping category is
 * armed. The Slect_* handlers arm a category by clearing its Inst_* flag in GameManager, while
 * Start, Select_Item and All_True disarm all four. Placed items go under Parent_New, or under the
 * object named Ship2 when the tap hits a Ship-tagged collider. After ten placements the Next
 * button is brought in.
 */
using System;
using System.Collections;
using UnityEngine;

public class Scene5 : MonoBehaviour
{
	public GameObject Container;
	
	public GameObject Bg1,Bg2,Bg3,Bg4;
	
	public GameObject Strip,Ship2,Tree;
	
	public GameObject Panel1,Panel2,Panel3,Panel4;
	
	public GameObject[] Canday,Sprinkel,Faces,Letters;
	
	public Vector3 Position;
	
	/// <summary>
	/// Items placed during this visit; Update brings in Next when this reaches 10, then sets it to
	/// 11 so that tween starts only once.
	/// </summary>
	public int Count;
	
		void Awake ()
		{
				
				// Sprite names are built from the stored picks: Select_Stick 2 gives "stick-2",
				// and Select_Shapes 6 with Select_Color2 1 gives "Shape6-1".
				GameObject.Find ("Stick").GetComponent<tk2dSprite> ().SetSprite ("stick-" + GameManager.Instance.Select_Stick);
				
				GameObject.Find ("Shape").GetComponent<tk2dSprite> ().SetSprite ("Shape" + GameManager.Instance.Select_Shapes + "-" + GameManager.Instance.Select_Color2);
				// Shape 1 settles at 0.9 scale over 0.5 s, and every other shape at full scale
				// over 0.7 s.
				if (GameManager.Instance.Select_Shapes == 1) {
						iTween.ScaleTo (GameObject.Find ("Shape"), iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
				} else {
						iTween.ScaleTo (GameObject.Find ("Shape"), iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.7f, "easetype", iTween.EaseType.easeInOutBounce));
				}
		
		}
	
		void Start ()
		{
		
				// All four flags start true, so taps place nothing until a category item is
				// picked.
				Count = 0;
				GameManager.Instance.Inst_candy = true;
				GameManager.Instance.Inst_face = true;
				GameManager.Instance.Inst_letter = true;
				GameManager.Instance.Inst_sprinkel = true;
				// Ship2 moves linearly to x -4.53 over 10 s, and the loop type restarts it from
				// where it began.
				iTween.MoveTo (Ship2, iTween.Hash ("x", -4.53f, "y", 0.09291908f, "time", 10f, "easetype", iTween.EaseType.linear, "looptype", "loop"));
		
		
				// Sorting order 10 draws the three placement bursts above the items moved onto the
				// ship, which get order 3.
				GameObject.Find ("Particle4").renderer.sortingOrder = 10;
		
				GameObject.Find ("Particle5").renderer.sortingOrder = 10;
		
				GameObject.Find ("Particle6").renderer.sortingOrder = 10;
		
				// The four backgrounds pop in 0.3 s apart, at delays of 0.5, 0.8, 1.1 and 1.4 s.
				iTween.ScaleTo (Bg1, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeInOutBounce));
		
				iTween.ScaleTo (Bg2, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "delay", 0.8f, "easetype", iTween.EaseType.easeInOutBounce));
		
				iTween.ScaleTo (Bg3, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "delay", 1.1f, "easetype", iTween.EaseType.easeInOutBounce));
				
				iTween.ScaleTo (Bg4, iTween.Hash ("scale", new Vector3 (1, 1, 0), "time", 0.5f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutBounce));
				
		}
		
		/// <summary>
		/// Shows only the panel numbered by item (1 to 4). Any other value leaves the panels as
		/// they are but still plays the click and disarms every category, so the old pick cannot be
		/// placed from a new panel.
		/// </summary>
		private void Select_Item (int item)
		{
				switch (item) {
				case 1:
						Panel1.SetActive (true);
						Panel2.SetActive (false);
						Panel3.SetActive (false); 
						Panel4.SetActive (false);
						
						break;
				case 2:
						Panel1.SetActive (false);
						Panel2.SetActive (true);
						Panel3.SetActive (false);
						Panel4.SetActive (false);
						
						break;
				case 3:
						Panel1.SetActive (false);
						Panel2.SetActive (false);
						Panel3.SetActive (true);
						Panel4.SetActive (false);
						
						break;
				case 4:
						Panel1.SetActive (false);
						Panel2.SetActive (false);
						Panel3.SetActive (false);
						Panel4.SetActive (true);
						
						break;
				
				}
				GameObject.Find ("Click_Sound1").audio.Play ();
				All_True ();
				
		}
		
		private void All_True ()
		{
	
				GameManager.Instance.Inst_candy = true;
				GameManager.Instance.Inst_sprinkel = true;
				GameManager.Instance.Inst_face = true;
				GameManager.Instance.Inst_letter = true;
			
		}
		
		private void Next ()
		{
		
			GameObject.Find ("Click_Sound1").audio.Play ();
		
				// The coroutine is started by name, so its method must stay named next; the 0.7 s
				// wait lets the click play before build index 6 loads.
				StartCoroutine ("next");
		
		}
		
		IEnumerator next ()
		{
		
				yield return new WaitForSeconds (0.7f);
				Application.LoadLevel (6);
		
		}
		
		/// <summary>
		/// Removes every placed item, both those under Parent_New and those moved onto the ship.
		/// </summary>
		private void Reset ()
		{

				GameObject.Find ("Click_Sound1").audio.Play ();
		
				// Destroy takes effect at the end of the frame, so childCount stays the same while
				// each loop runs and every index is reached.
				for (var i = 0; i < GameObject.Find ("Parent_New").transform.childCount; i++) {	
			
						Destroy (GameObject.Find ("Parent_New").transform.GetChild (i).gameObject);
				}
		
				for (var j = 0; j < GameObject.Find ("Ship2").transform.childCount; j++) {	
			
						Destroy (GameObject.Find ("Ship2").transform.GetChild (j).gameObject);
				}
		
		}
	
	
	

		/// <summary>
		/// The Bg collider is off while paused, and Update places nothing then, whatever collider
		/// a tap hits.
		/// </summary>
		private void Paused_Fun ()
		{
				

				// Grows the pause backdrop while the panels are hidden and the pause button is
				// swapped for the resume button.
				iTween.ScaleTo (GameObject.Find ("P_Bg"), iTween.Hash ("scale", new Vector3 (1, 1, 1), "time", 0.5f, "easeType", iTween.EaseType.easeOutBack));
		
				GameObject.Find ("Paused_Menu").GetComponent<tk2dButton> ().enabled = false;
		
				GameObject.Find ("P_Resume_X").GetComponent<tk2dButton> ().enabled = true;
		
				Panel1.SetActive (false);
		
				Panel2.SetActive (false);
				
				Panel3.SetActive (false);
				
				Panel4.SetActive (false);
					
				GameObject.Find ("Bg").GetComponent<BoxCollider> ().enabled = false;

		}

		private void Resume_Fun ()
		{
				// Re-enabling the Bg collider is what lets Update place items again.
				GameObject.Find ("Bg").GetComponent<BoxCollider> ().enabled = true;

				iTween.ScaleTo (GameObject.Find ("P_Bg"), iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.5f, "easeType", iTween.EaseType.easeInBack));
		
				GameObject.Find ("Paused_Menu").GetComponent<tk2dButton> ().enabled = true;
		
				GameObject.Find ("P_Resume_X").GetComponent<tk2dButton> ().enabled = false;

				
		}

		/// <summary>
		/// Shows a Chartboost ad, waits 1 s, destroys Parent and loads build index 0.
		/// </summary>
		IEnumerator Home_Fun ()
		{
				AdsHandler.Instance.ShowChartboost ();
				yield return new WaitForSeconds (1);
		
				Destroy (GameObject.Find ("Parent"));
		
				Application.LoadLevel (0);

		}
		
		/// <summary>
		/// Works like Home_Fun but loads the previous build index, so index 5 goes back to 4.
		/// </summary>
		IEnumerator Back_Fun ()
		{
				Debug.Log ("Go to the Previous Page ");
				AdsHandler.Instance.ShowChartboost ();
				yield return new WaitForSeconds (1);
			
				Destroy (GameObject.Find ("Parent"));
				
				Application.LoadLevel (Application.loadedLevel - 1);
		}
	
		void Update ()
		{

	// Bounces Next to (2.6, -2.7) after 0.5 s, then pulses it endlessly.
	if(Count == 10)
	{
			iTween.MoveTo (GameObject.Find ("Next"), iTween.Hash ("x", 2.6f, "y", -2.7, "time", 0.7f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		
			iTween.ScaleTo (GameObject.Find ("Next"),iTween.Hash ("scale", new Vector3 (0.9f, 0.9f, 0), "time", 0.7f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", "pingpong"));
			
			Count = 11;	
						
		}
				// Escape goes straight to build index 4 and destroys Parent, with no ad and no
				// delay.
				if (Input.GetKey (KeyCode.Escape)) {
			
						Application.LoadLevel (4);
			
						Destroy (GameObject.Find ("Parent"));
					
				}
		
				// Taps count only while the Bg collider is on, and Paused_Fun and Resume_Fun
				// switch it off and on.
				if (Input.GetMouseButtonDown (0) && GameObject.Find ("Bg").GetComponent<BoxCollider> ().enabled) {
						
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
						// The ray origin's x and y, with z set to 0, serve as both the spawn point
						// and the coordinates tested against the box below.
						Position = new Vector3 (ray.origin.x, ray.origin.y, 0);
			
			
						RaycastHit hit;
			
						// A tap that hits no collider within 100 units places nothing.
						if (Physics.Raycast (ray, out hit, 100)) {
				
								// A tap on an already placed Item is left to that item's Drag
								// component, so no new item is spawned.
								if (hit.transform.tag == "Item") {
										return;
								}
				
								// Every block tests the same open box, x in (-1.68, 1.70) and y in
								// (-3.12, 1.59); a tap at x 1.75 places nothing.
								if (ray.origin.x > -1.68f) {
										
										if (ray.origin.x < 1.70f) {
												if (ray.origin.y > -3.12f) {
														if (ray.origin.y < 1.59f) {
																// Each Slect_* handler clears one flag and sets the
																// other three, so at most one of the four blocks
																// runs per tap.
																if (!GameManager.Instance.Inst_candy) {
				
																		Count ++;
																		Debug.Log ("Count is = " + Count);
																		
																		// Picks are 1-based, so Candy 3 spawns Canday[2];
																		// only candy gets a random whole-degree spin from 0
																		// to 359.
																		GameObject Eat_Candy = (GameObject)Instantiate (Canday [GameManager.Instance.Candy - 1], Position, Quaternion.Euler (0, 0, UnityEngine.Random.Range (0, 360)));
						
																		Eat_Candy.transform.parent = GameObject.Find ("Parent_New").transform;
						
																		GameObject.Find ("Particle6").particleSystem.Play ();
						
																		GameObject.Find ("Particle6").transform.position = Position;
																		
																		GameObject.Find ("Click_Sound2").audio.Play();
																		
																		// On a Ship-tagged hit, the item is reparented to
																		// the object named Ship2 so it moves with that
																		// object. It is drawn at order 3 and loses its Drag,
																		// so it cannot be pulled off.
																		if (hit.transform.tag == "Ship") {
										
																				Eat_Candy.transform.parent = GameObject.Find ("Ship2").transform;
								
																				Eat_Candy.renderer.sortingOrder = 3;
								
																				Destroy (Eat_Candy.GetComponent<Drag> ());
							
																		}
					
																		return;
				
																}

														}
												}
										}
										
								}
					
								
								
								if (ray.origin.x > -1.68f) {
										
										if (ray.origin.x < 1.70f) {
												if (ray.origin.y > -3.12f) {
														if (ray.origin.y < 1.59f) {
																if (!GameManager.Instance.Inst_sprinkel) {
				
																		Count ++;	
				
																		// Sprinkles spawn unrotated and use the Particle5
																		// burst.
																		GameObject Eat_Sprinkle = (GameObject)Instantiate (Sprinkel [GameManager.Instance.Sprinkel - 1], Position, Quaternion.identity);
						
																		Eat_Sprinkle.transform.parent = GameObject.Find ("Parent_New").transform;
						
																		GameObject.Find ("Particle5").particleSystem.Play ();
						
																		GameObject.Find ("Particle5").transform.position = Position;
						
																		GameObject.Find ("Click_Sound2").audio.Play();
																		
																		if (hit.transform.tag == "Ship") {
																	Eat_Sprinkle.transform.parent = GameObject.Find ("Ship2").transform;
								
																				Eat_Sprinkle.renderer.sortingOrder = 3;
								
																				Destroy (Eat_Sprinkle.GetComponent<Drag> ());
							
																		}
					
																		return;
				
																}	
														}
												}
										}
										
								}
																
																
								if (ray.origin.x > -1.68f) {
										
										if (ray.origin.x < 1.70f) {
												if (ray.origin.y > -3.12f) {
														if (ray.origin.y < 1.59f) {
																if (!GameManager.Instance.Inst_letter) {
				
																		Count ++;
				
																		// Letters reuse the Particle6 burst that candy uses.
																		GameObject Eat_Letter = (GameObject)Instantiate (Letters [GameManager.Instance.Letter - 1], Position, Quaternion.identity);
						
																		Eat_Letter.transform.parent = GameObject.Find ("Parent_New").transform;
						
																		GameObject.Find ("Particle6").particleSystem.Play ();
						
																		GameObject.Find ("Particle6").transform.position = Position;
						
																		GameObject.Find ("Click_Sound2").audio.Play();
																		if (hit.transform.tag == "Ship") {
										
																				Eat_Letter.transform.parent = GameObject.Find ("Ship2").transform;
								
																				Eat_Letter.renderer.sortingOrder = 3;
								
																				Destroy (Eat_Letter.GetComponent<Drag> ());
							
																		}
					
																		return;
				
																}	
														}
												}
										}
										
								}									
								
								
								
								if (ray.origin.x > -1.68f) {
										
										if (ray.origin.x < 1.70f) {
												if (ray.origin.y > -3.12f) {
														if (ray.origin.y < 1.59f) {
																if (!GameManager.Instance.Inst_face) {
				
																		Count ++;
									
																		// Faces use the Particle4 burst, the third one
																		// raised in Start.
																		GameObject Eat_Face = (GameObject)Instantiate (Faces [GameManager.Instance.Face - 1], Position, Quaternion.identity);
						
																		Eat_Face.transform.parent = GameObject.Find ("Parent_New").transform;
						
																		GameObject.Find ("Particle4").particleSystem.Play ();
						
																		GameObject.Find ("Particle4").transform.position = Position;
						
																		GameObject.Find ("Click_Sound2").audio.Play();
																		if (hit.transform.tag == "Ship") {
										
																				Eat_Face.transform.parent = GameObject.Find ("Ship2").transform;
								
																				Eat_Face.renderer.sortingOrder = 3;
								
																				Destroy (Eat_Face.GetComponent<Drag> ());
							
																		} else {
					
																				return;
							
																		}
				
																}	
			
														}
												}
										}
										
								}
						}
				}
				
	}
}

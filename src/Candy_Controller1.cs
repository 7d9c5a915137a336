using UnityEngine;

public class Candy_Controller1 : MonoBehaviour
{
		// Use this for initialization
		void Start ()
		{
				// Keeps this object alive across scene loads.
				DontDestroyOnLoad (this.gameObject);
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}
}

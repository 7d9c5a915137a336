/*
 * Persists across scenes. While no ad is ready, it counts TimerObject down by frame time. At zero
 * it resets the timer to 60, marks an ad ready and asks AdsHandler to load an AdMob interstitial.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Update ()
	{
			if (!GameManager.Instance.isAdReady) {
			GameManager.Instance.TimerObject -= Time.deltaTime;
			if (GameManager.Instance.TimerObject <= 0) {
				GameManager.Instance.TimerObject = 60;
				if (!GameManager.Instance.isAdReady) {
					GameManager.Instance.isAdReady = true;
					AdsHandler.Instance.InitializeAdmobInterstitial ();
				}
			}
		}
	}
}

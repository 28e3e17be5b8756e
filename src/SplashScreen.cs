/*
 * Plays the logo sound, shows the intro object after 5 seconds while switching to the second
 * sound, and loads the MainMenu scene 16 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {

	[SerializeField]
	private GameObject intro;

	[SerializeField]
	private AudioSource LogoS;

	[SerializeField]
	private AudioSource TextS;

	// Use this for initialization
	void Start () {
		LogoS.Play();
		StartCoroutine("SplashScreenCoroutine");
	}

	IEnumerator SplashScreenCoroutine()
	{
		yield return new WaitForSeconds(5);
		intro.SetActive(true);
		if (LogoS.isPlaying)
		{
			LogoS.Stop();
		}
		if (TextS.isPlaying == false)
		{
			TextS.Play();
		}
		yield return new WaitForSeconds(16);
		SceneManager.LoadScene("MainMenu");
	}

	/// <summary>
	/// Loads the menu at once instead of waiting out the 21-second sequence.
	/// </summary>
	public void SkipInfo()
	{
		SceneManager.LoadScene("MainMenu");
	}

	// Update is called once per frame
	void Update () {
		
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine("StartGame");
	}

	/// <summary>
	/// The tutorial auto-advances to the game after 10 s unless skipped earlier.
	/// </summary>
	IEnumerator StartGame()
	{
		yield return new WaitForSeconds(10);
		SceneManager.LoadScene("Game");
	}

	public void SkipTutorial()
	{
		SceneManager.LoadScene("Game");
	}

	// Update is called once per frame
	void Update () {
		
	}
}

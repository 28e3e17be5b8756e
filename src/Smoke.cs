/*
 * Removes its own game object one second after it starts, through a coroutine started by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Smoke : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		StartCoroutine("SmokeOut");
	}

	IEnumerator SmokeOut()
	{
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}
}

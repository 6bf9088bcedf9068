/*
 * Hides this object either after 0.2 seconds through a coroutine or immediately.
 */
using System.Collections;
using UnityEngine;

public class ManageDeathTexture : MonoBehaviour {

	public void DissapearWithDelay(){
		StartCoroutine(Dissapear());
	}

	IEnumerator Dissapear(){
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

	//daca nu avem timp
	public void DissapearWithoutDelay(){
		gameObject.SetActive(false);
	}
}

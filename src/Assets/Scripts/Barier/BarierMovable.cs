/*
 * Moves a laser and its box collider up and down for as long as the object is enabled. Two
 * coroutines of 2 seconds each hand off to one another, moving between local heights 0.7 and 3.2.
 */
using System.Collections;
using UnityEngine;

//echivalent cineva catre miscare plat
public class BarierMovable : MonoBehaviour {
	public Transform laserTransform;
	public BoxCollider laserCollider;//hitbox plat	
	float lowLimit,highLimit;//calcul
	
	void Start () {
		lowLimit = 0.7f;
		highLimit = 3.2f;
	}
	
	void OnEnable(){//pornesti miscari laser
		StartCoroutine(MoveUpLaser());
	}
	
	IEnumerator MoveUpLaser(){
		float time = 0;
		while(time < 2)
		{
			time += Time.deltaTime;
			// At 2 units per second the 2.5-unit span takes about 1.25 s, so the laser rests at
			// the limit for the rest of each 2 s phase.
			float newYPos = Mathf.MoveTowards(laserTransform.localPosition.y,highLimit,Time.deltaTime*2);
			laserTransform.localPosition = new Vector3(laserTransform.localPosition.x,newYPos,
				laserTransform.localPosition.z);
			// The collider center follows the same height, so the hitbox stays on the visible
			// laser.
			laserCollider.center = new Vector3(laserCollider.center.x,newYPos,laserCollider.center.z);
			yield return 0;
		}
		StartCoroutine(MoveDownLaser());
	}
	
	IEnumerator MoveDownLaser(){
		float time = 0;
		while(time < 2)
		{
			time += Time.deltaTime;
			float newYPos = Mathf.MoveTowards(laserTransform.localPosition.y,lowLimit,Time.deltaTime*2);
			laserTransform.localPosition = new Vector3(laserTransform.localPosition.x,newYPos,
				laserTransform.localPosition.z);
			laserCollider.center = new Vector3(laserCollider.center.x,newYPos,laserCollider.center.z);
			yield return 0;
		}
		StartCoroutine(MoveUpLaser());
	}
}

/*
 * Plays a pop animation for a Right or Wrong marker as soon as it starts and then destroys it. The
 * type picks which coroutine runs, and the z scale stays 1 throughout.
 */
using UnityEngine;
using System.Collections;

public class Juge : MonoBehaviour {

	public JugeType juge;
	// Use this for initialization
	void Start () {
		if(juge==JugeType.right)
			StartCoroutine(RightMove());
		if(juge==JugeType.wrong)
			StartCoroutine(WrongMove());
	}
	
	
	IEnumerator RightMove()
	{
		iTween.ScaleTo(gameObject,new Vector3(0,0,1),0.2f);
		// Each wait is shorter than its tween, so the next ScaleTo is issued while the previous
		// one is still running; the marker lives 0.6s.
		yield return new WaitForSeconds(0.1f);
		
		iTween.ScaleTo(gameObject,new Vector3(1.2f,1.2f,1),0.2f);
		yield return new WaitForSeconds(0.3f);
		
		iTween.ScaleTo(gameObject,new Vector3(0,0,1),0.2f);
		yield return new WaitForSeconds(0.2f);
		
		Destroy (this.gameObject);
	}
	
	IEnumerator WrongMove()
	{
		iTween.ScaleTo(gameObject,new Vector3(0,0,1),0.2f);
		// Three scale pulses between 1.5 and 1.2 make the wrong marker last 0.7s.
		yield return new WaitForSeconds(0.2f);
		
		iTween.ScaleTo(gameObject,new Vector3(1.5f,1.5f,1),0.3f);
		yield return new WaitForSeconds(0.1f);
		
		iTween.ScaleTo(gameObject,new Vector3(1.2f,1.2f,1),0.2f);
		yield return new WaitForSeconds(0.1f);
		
		iTween.ScaleTo(gameObject,new Vector3(1.5f,1.5f,1),0.2f);
		yield return new WaitForSeconds(0.1f);
		
		iTween.ScaleTo(gameObject,new Vector3(0,0,1),0.2f);
		yield return new WaitForSeconds(0.2f);
		
		
		Destroy (this.gameObject);
	}
}

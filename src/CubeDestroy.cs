/*
 * Removes a block once a collider tagged cursor leaves its trigger: it plays a sound, adds one to
 * Cube_1.Score, spins four full turns and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CubeDestroy:MonoBehaviour
{
	public AudioClip audios;
	private void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag=="cursor")
		{
			StartCoroutine("Revolve");
		}
	}
	
	IEnumerator Revolve()    //旋转
	{
		if(SoundManage.SoundOn)
			tk2dUIAudioManager.Instance.Play (audios);
		Cube_1.Score++;
		iTween.RotateTo(gameObject,new Vector3(0,0,1440),0.5f);
		// The block is destroyed at 0.3s, before the 0.5s spin ends.
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);	
	}
	private void Update() {
		if(SceneControl.recycle)
			Destroy (this.gameObject);
	}
}

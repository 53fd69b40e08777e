/*
 * Scores a pass of this trigger through a collider tagged finishingPoint. FatherObj's rotation is
 * sampled on enter and on exit, and only a pass during which it decreased adds 10 to
 * RotateControl.score.
 */
using UnityEngine;

public class Handle : MonoBehaviour {

	float EnterRotationX;
	float  ExitRotationX;
	float CheckPointXIn;
	float CheckPointXOut;
	public Transform FatherObj;

	public AudioClip audios;

	private void OnTriggerEnter(Collider other)
	{
		if(other.tag=="finishingPoint")
		{
			// rotation.x is the quaternion's x component, not an angle in degrees.
			EnterRotationX=FatherObj.rotation.x;
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if(other.tag=="finishingPoint")
		{
			ExitRotationX=FatherObj.rotation.x;
			if(ExitRotationX<EnterRotationX)
			{
				RotateControl.score+=10;
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (audios);
			}
		}
	}
}

/*
 * Animates the title screen: the pointer turns 18 degrees per second until the z component of its
 * local rotation quaternion drops to -0.55, about 67 degrees, and is reset on each enable, while
 * the object pulses to 1.1 scale and back ignoring time scale.
 */
using UnityEngine;
using System.Collections;

public class TitleMove : MonoBehaviour
{
	public Transform timerPointer, timerCenter;
	private Vector3 InitPosition;
	
	void Awake ()
	{
		InitPosition = timerPointer.position;
	}

	void OnEnable ()
	{
		timerPointer.position = InitPosition;
		timerPointer.eulerAngles = new Vector3 (0,0,0);
	}
	
	void Start ()
	{
		Move ();
	}
	
	void Update ()
	{
		if (timerPointer.transform.localRotation.z > -0.55f)
		{
			timerPointer.RotateAround (timerCenter.position, Vector3.forward, Time.deltaTime * -18f);
		}
	}
	
	private void Move ()
	{
		Hashtable hash = new Hashtable ();
		hash.Add ("easeType",iTween.EaseType.easeInBack);
		hash.Add ("time", 1f);
		hash.Add ("looptype",iTween.LoopType.pingPong);
		hash.Add ("ignoretimescale",true);
		hash.Add ("scale",new Vector3 (1.1f, 1.1f, 1f));
		iTween.ScaleTo (gameObject, hash);
	}
}

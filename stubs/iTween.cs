// Stand-in for iTween: there is no renderer to animate for, so each tween sets its end value at once
// and the camera fades draw nothing.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		easeInBack
	}

	public enum LoopType
	{
		pingPong
	}

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	public static void ScaleTo (GameObject target, Vector3 scale, float time)
	{
		target.transform.localScale = scale;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		target.transform.localScale = (Vector3)args ["scale"];
	}

	/// <summary>
	/// Grows back to the scale the object has, so its end value is already there.
	/// </summary>
	public static void ScaleFrom (GameObject target, Vector3 scale, float time)
	{
	}

	public static void RotateTo (GameObject target, Vector3 rotation, float time)
	{
		target.transform.eulerAngles = rotation;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		target.transform.position = position;
	}

	public static void AudioTo (GameObject target, Hashtable args)
	{
		target.GetComponent<AudioSource> ().volume = Convert.ToSingle (args ["volume"]);
	}

	public static void CameraFadeAdd ()
	{
	}

	public static void CameraFadeFrom (float amount, float time)
	{
	}
}

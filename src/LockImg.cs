/*
 * Destroys this lock icon once SceneControl raises the shared recycle flag.
 */
using UnityEngine;

public class LockImg : MonoBehaviour
{
	void Update ()
	{
		if (SceneControl.recycle)
		{
			Destroy (gameObject);
		}
	}
}

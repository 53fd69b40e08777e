/*
 * Animates a new-record badge by tilting it 20 degrees and scaling it in, and destroys it once the
 * shared recycle flag is raised.
 */
using UnityEngine;
using System.Collections;

public class NewRecord : MonoBehaviour
{
	void Start ()
	{
		StartCoroutine (Move ());
		transform.eulerAngles = new Vector3 (0f, 0f, -20f);
	}

	private IEnumerator Move ()
	{
		// ScaleFrom animates from the given scale back to the current one.
		iTween.ScaleFrom (gameObject, new Vector3 (2f, 2f), 0.5f);
		yield return new WaitForSeconds (0.3f);
		iTween.ScaleFrom (gameObject, new Vector3 (1f, 1f), 0.3f);
	}

	void Update () 
	{
		if (SceneControl.recycle)
		{
			Destroy (gameObject);
		}
	}
}

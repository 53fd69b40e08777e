/*
 * On GameStart, plays one countdown clip and spawns four Ready objects one second apart, raising
 * the static ReadyNum before each spawn so each Ready reads 1 to 4 in its Start.
 */
using UnityEngine;
using System.Collections;

public class ReadyControl : MonoBehaviour
{
	public static int ReadyNum;
	public Ready ready;
	public AudioClip daojishi;

	void OnEnable ()
	{
		GameEventManager.GameStart += GameStart;
		ready.CreatePool ();
	}

	void OnDisable ()
	{
		GameEventManager.GameStart -= GameStart;
	}

	private IEnumerator CreateReady ()
	{
		ReadyNum = 0;
		if (SoundManage.SoundOn)
		{
			tk2dUIAudioManager.Instance.Play (daojishi);
		}
		for (int i = 0; i < 4; i++)
		{
			ReadyNum ++;
			ready.Spawn (new Vector3 (0f, 0.5f, -0.1f));
			yield return new WaitForSeconds (1f);
		}
	}

	private void GameStart ()
	{
		StartCoroutine (CreateReady ());
	}
}

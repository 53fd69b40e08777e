/*
 * Moves the level 10 piece. Cube_10 writes Target_I and Target_J and sets JugeMove, Update
 * consumes the flag, and Move accepts only targets sharing a row or column index with Current_I
 * and Current_J. Touching a coin adds 50 to PositionControl.Score and, 0.2s later, asks
 * PositionControl for a new coin.
 */
using UnityEngine;
using System.Collections;

public class HorseControl : MonoBehaviour {

	public static int Current_I=0;
	public static int Current_J=0;
	public static int Target_I=0;
	public static int Target_J=0;
	public static bool JugeMove=false;
	private Vector3 UpOff;
	
	public AudioClip SoundMoveRight;
	public AudioClip SoundMoveWrong;
	public AudioClip SoundEatCoin;
	
	private void OnEnable() {
		GameEventManager.GameStart+=GameStart;
		
		UpOff=new Vector3(0,0,-0.02f);
	}
	
	private void OnDisable() {
		GameEventManager.GameStart-=GameStart;
	}
	
	// Update is called once per frame
	void Update () {
		if(JugeMove==true)
		{
			JugeMove=false;
			Move();
		}
	}
	
	void Move()
	{
		// From (2,3), a target of (2,6) or (5,3) moves, while (4,5) only plays the wrong sound;
		// the current cell itself also passes.
		if(Current_I==Target_I||Current_J==Target_J)
		{
			if(SoundManage.SoundOn)
				tk2dUIAudioManager.Instance.Play (SoundMoveRight);
			iTween.MoveTo(gameObject,PositionControl.position[Target_I,Target_J]+UpOff,0.5f);
			// Current is updated at once, while the 0.5s tween is still running.
			Current_I=Target_I;
			Current_J=Target_J;
		}
		else
		{
			if(SoundManage.SoundOn)
				tk2dUIAudioManager.Instance.Play (SoundMoveWrong);
		}
	}
	
	private IEnumerator OnTriggerEnter2D(Collider2D other)
	{
		if(other.tag=="coin")
		{
			if(SoundManage.SoundOn)
				tk2dUIAudioManager.Instance.Play (SoundEatCoin);
			Destroy(other.gameObject);
			PositionControl.Score+=50;
			yield return new WaitForSeconds(0.2f);
			PositionControl.createCoin=true;
		}
	}
	
	IEnumerator wait()
	{
		// Waits past the current frame, so that position[0,0] is read after PositionControl's
		// handler for the same GameStart has filled the grid.
		yield return new WaitForSeconds(0.01f);
		
		transform.position=PositionControl.position[0,0]+UpOff;
		Current_I=0;
		Current_J=0;
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==10)
		{
			StartCoroutine("wait");
		}
	}
}

/*
 * Turns this object toward cursor every frame for as long as the press between clickDown and
 * clickUp lasts, and shows the static score that Handle raises. A level 3 start resets the score
 * and GameOver saves it in gamedata[2].
 */
using UnityEngine;

public class RotateControl : MonoBehaviour {
	
	public Transform cursor;
	private bool AcceptInput=false;
	
	public tk2dTextMesh ScoreText;
	public static int score;
	
	private void OnEnable()
	{
		GameEventManager.GameStart+=GameStart;
		GameEventManager.GameOver+=GameOver;
	}
	
	private void OnDisable()
	{
		GameEventManager.GameStart-=GameStart;
		GameEventManager.GameOver-=GameOver;
	}
	
	void Update () {
		ScoreText.text=string.Empty+score;
		if(AcceptInput)
			transform.LookAt(cursor);
	}
	
	void clickDown()
	{
		AcceptInput=true;
	}
	
	void clickUp()
	{
		AcceptInput=false;
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==3)
		{
			score=0;
		}
	}
	
	private void GameOver()
	{
		DataControl.gamedata[2].currentScore=score;
	}
}

/*
 * Drags this object with the mouse for level 1. While the left button is held and the timer runs,
 * it follows the pointer's world x and y at z 0.1, and each level 1 start puts it back at (-2.5,
 * 0, 1).
 */
using UnityEngine;

public class cursor:MonoBehaviour
{
	bool isMouseDown;
	private void OnEnable()
	{
		GameEventManager.GameStart+=GameStart;
	}
	
	private void OnDisable()
	{
		GameEventManager.GameStart-=GameStart;
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			isMouseDown=true;
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			isMouseDown=false;
		}
		
		if(isMouseDown&&TimeControl.isStart)
		{
			Vector3 mousePoint=Camera.main.ScreenToWorldPoint(Input.mousePosition);
			transform.position=new Vector3(mousePoint.x,mousePoint.y,0.1f);
		}
	}
		
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==1)
		{
			transform.position=new Vector3(-2.5f,0,1);
		}
	}
}

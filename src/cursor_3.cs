/*
 * Performs the same drag as cursor for level 3, keeping z at -0.03; a level 3 start resets the
 * object to (-0.01, 2, -0.03).
 */
using UnityEngine;

public class cursor_3 : MonoBehaviour {

	bool isMouseDown;
	Vector3 InitPosition;
	private void OnEnable()
	{
		GameEventManager.GameStart+=GameStart;
	}
	
	private void OnDisable()
	{
		GameEventManager.GameStart-=GameStart;
	}
	
	void Update () {
		// A press and a release in the same frame are both applied in order, so the drag ends up
		// off.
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
			transform.position=new Vector3(mousePoint.x,mousePoint.y,-0.03f);
		}
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==3)
		{
			transform.position=new Vector3(-0.01f,2,-0.03f);
		}
	}
}

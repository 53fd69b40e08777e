/*
 * Turns left-mouse and touch presses into touchDown and touchUp events and tracks TouchingDown.
 * The events are gated by AcceptUserInput, which the game-state handlers at the bottom switch on
 * and off, and Awake publishes the last-awoken instance through Instance.
 */
using UnityEngine;

public class UserInput : MonoBehaviour {
	public bool AcceptUserInput = false;
	public static UserInput Instance;
	public bool TouchingDown = false;
	
	public delegate void touchEvent();
	public event touchEvent touchDown;
	public event touchEvent touchUp;
	
	void Awake(){
		Instance = this;
	}
	
	void Update () { 
		
		//Mouse Input
		if (Input.GetMouseButtonDown(0)){
			if(touchDown != null && AcceptUserInput){
				touchDown();
			}
			// TouchingDown follows the mouse even while input is not accepted, because only the
			// events are gated.
			TouchingDown = true;
		}
		
		if (Input.GetMouseButtonUp(0)){
			if(touchUp != null && AcceptUserInput){
				touchUp();
			}
			TouchingDown = false;
		}
		
		//Touch Input
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && touch.phase != TouchPhase.Canceled && AcceptUserInput)
			{
				if(touchDown != null){
					touchDown();
				}
				TouchingDown = true;
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled && AcceptUserInput)
			{
				if(touchUp != null){
					touchUp();
				}
				TouchingDown = false;
			}
		}
		
		
		//Stop Accept
		if(!AcceptUserInput){
			if(touchUp != null){
					touchUp();
				}
		}
	}
	
	void GameStart(){
		AcceptUserInput = true;
	}
	
	void GamePause(){
		AcceptUserInput = false;
	}
	
	void GameContinue(){
		AcceptUserInput = true;
	}
	
	void PlayerDead(){
		AcceptUserInput = false;
	}
	
	void PlayerRebirth(){
		AcceptUserInput = true;
	}
}

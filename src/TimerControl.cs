using UnityEngine;

public class TimerControl : MonoBehaviour {
	public tk2dTextMesh time;
	/// <summary>
	/// Static, so every instance shares one countdown.
	/// </summary>
	public static float Timer;
	public static bool isStart;
	
	void OnEnable(){
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameInit += GameInit;
	}
	
	void OnDisable(){
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameInit -= GameInit;
	}
	
	void Update(){
			
		// Game over fires once, on the frame after a running Timer reaches zero; GameOver clears isStart.
		if(isStart && Timer == 0f){
			GameEventManager.TriggerGameOver();
		}
		
		if(isStart){
			Timer -= Time.deltaTime;
			if (Timer < 0f){
				// Clamping to exactly zero lets the equality check above detect expiry.
				Timer = 0f;
			}
		}
			
	}
	
	void GameStart(){
		isStart = true;
	}
	
	void GameOver(){
		isStart = false;
	}
	
	void GameInit(){
		
	}
}

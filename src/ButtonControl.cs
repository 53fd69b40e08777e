/*
 * Counts taps on one button for level 2. ButtonClickDown plays a click sound, shows the pressed
 * sprite and adds 6 while the timer runs, and ButtonClickUp restores the raised sprite. GameStart
 * clears the count and GameOver stores it in gamedata[1].
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {

	public tk2dTextMesh NumText;
	public tk2dSprite Button;
	public AudioClip audios;
	
	private int Score;
	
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
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	

	

	
	private void ButtonClickDown()
	{
		if(SoundManage.SoundOn)
			tk2dUIAudioManager.Instance.Play (audios);
		Button.SetSprite("ButtonDown");
		if(TimeControl.isStart)
		{
			Score+=6; 
		}
		// The text is refreshed on every press, so taps made before the timer starts still show
		// the unchanged count.
		NumText.text=string.Empty+Score;
	}
	
	private void ButtonClickUp()
	{
		Button.SetSprite("ButtonUp");
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==2)
		{
			Score=0;
			NumText.text=string.Empty+Score;
		}
	}
	
	private void GameOver()
	{
		DataControl.gamedata[1].currentScore=Score;
	}
}

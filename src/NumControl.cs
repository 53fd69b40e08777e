/*
 * Runs the level 11 comparison game with three pairs of three-digit numbers. Tapping the larger
 * number of a pair scores 20, shows a Right marker, fades the pair out and back in, and swaps in a
 * new pair; tapping the smaller one shows a Wrong marker and changes nothing else. The six Button
 * coroutines share one pattern and differ only in the pair and the comparison they use. RandomNum
 * fills all pairs at GameStart, Update shows Score every frame, and GameOver saves it in
 * gamedata[10].
 */
using System;
using UnityEngine;
using System.Collections;

public class NumControl : MonoBehaviour {
	
	/// <summary>
	/// These are the values shown in NumText_x_y; the first digit names the pair and the second its
	/// side.
	/// </summary>
	private int Num_1_1;
	private int Num_1_2;
	private int Num_2_1;
	private int Num_2_2;
	private int Num_3_1;
	private int Num_3_2;
	
	public tk2dTextMesh NumText_1_1;
	public tk2dTextMesh NumText_1_2;
	public tk2dTextMesh NumText_2_1;
	public tk2dTextMesh NumText_2_2;
	public tk2dTextMesh NumText_3_1;
	public tk2dTextMesh NumText_3_2;
	
	/// <summary>
	/// These are the backgrounds of the six numbers; markers spawn at their positions, and Change
	/// fades them along with the texts.
	/// </summary>
	public tk2dSprite Sprite_1_1;
	public tk2dSprite Sprite_1_2;
	public tk2dSprite Sprite_2_1;
	public tk2dSprite Sprite_2_2;
	public tk2dSprite Sprite_3_1;
	public tk2dSprite Sprite_3_2;
	
	public tk2dTextMesh ScoreText;
	
	/// <summary>
	/// These are the Juge markers; Awake calls CreatePool on both before any Button coroutine
	/// spawns one.
	/// </summary>
	public Juge Right;
	public Juge Wrong;
	private int Score=0;
	private bool FirstStart=false;
	// Set while a pair, 0 to 2, waits for its new numbers, so a second tap can't score the old ones.
	private bool[] Changing=new bool[3];
	
	public AudioClip SoundRight;
	public AudioClip SoundWrong;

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
	
	private void Awake() {
		Right.CreatePool();
		Wrong.CreatePool();
	}
	
	/// <summary>
	/// Range(100,1000) excludes 1000, so each value runs from 100 to 999. The second value is
	/// redrawn until it differs, e.g. 472 against 472, which leaves every pair with one strictly
	/// larger number, so exactly one button of each pair is right.
	/// </summary>
	void RandomNum()
	{
		Num_1_1=UnityEngine.Random.Range(100,1000);
		Num_1_2=UnityEngine.Random.Range(100,1000);
		Num_2_1=UnityEngine.Random.Range(100,1000);
		Num_2_2=UnityEngine.Random.Range(100,1000);
		Num_3_1=UnityEngine.Random.Range(100,1000);
		Num_3_2=UnityEngine.Random.Range(100,1000);
		
		while(Num_1_1==Num_1_2)
			Num_1_2=UnityEngine.Random.Range(100,1000);
		
		while(Num_2_1==Num_2_2)
			Num_2_2=UnityEngine.Random.Range(100,1000);
		
		while(Num_3_1==Num_3_2)
			Num_3_2=UnityEngine.Random.Range(100,1000);
		
		NumText_1_1.text=string.Empty+Num_1_1;
		NumText_1_2.text=string.Empty+Num_1_2;
		NumText_2_1.text=string.Empty+Num_2_1;
		NumText_2_2.text=string.Empty+Num_2_2;
		NumText_3_1.text=string.Empty+Num_3_1;
		NumText_3_2.text=string.Empty+Num_3_2;
	}
	
	void Update () {
		ScoreText.text=string.Empty+Score;
	}
	
	
	
	/// <summary>
	/// Right when the left number of pair 1 is larger. On a hit, the score and marker come at 0s
	/// and Change starts at 0.1s. New numbers are written at 0.2s while the pair is faded out,
	/// since the fade out ends near 0.18s and the hold lasts to about 0.26s.
	/// </summary>
	IEnumerator Button_1_1()      
	{
		if(TimeControl.isStart&&!Changing[0])
		{
			if(Num_1_1>Num_1_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				// Set before the first yield, so taps during the next 0.2s skip both buttons of
				// pair 1.
				Changing[0]=true;
				Right.Spawn(Sprite_1_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				
				yield return new WaitForSeconds(0.1f);
				
				// Started as its own coroutine, so this method can go on to swap the numbers while
				// the fade runs.
				StartCoroutine(Change(Sprite_1_1,Sprite_1_2,NumText_1_1,NumText_1_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_1_1=UnityEngine.Random.Range(100,1000);
				Num_1_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_1_1==Num_1_2)
					Num_1_2=UnityEngine.Random.Range(100,1000);
				
				NumText_1_1.text=string.Empty+Num_1_1;
				NumText_1_2.text=string.Empty+Num_1_2;
				Changing[0]=false;
			}
			else
			{
				// A wrong tap leaves Score and Changing alone, so the player can tap again at
				// once.
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				// The marker sits at the tapped sprite's position, 0.03 lower on z, and is
				// parented to this object.
				Wrong.Spawn(Sprite_1_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
	
	/// <summary>
	/// Mirrors Button_1_1 for the right number of pair 1: right when that number is the larger,
	/// with the same timing and the same Changing[0] lock.
	/// </summary>
	IEnumerator Button_1_2()      
	{
		if(TimeControl.isStart&&!Changing[0])
		{
			if(Num_1_1<Num_1_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				Changing[0]=true;
				Right.Spawn(Sprite_1_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(Change(Sprite_1_1,Sprite_1_2,NumText_1_1,NumText_1_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_1_1=UnityEngine.Random.Range(100,1000);
				Num_1_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_1_1==Num_1_2)
					Num_1_2=UnityEngine.Random.Range(100,1000);
				
				NumText_1_1.text=string.Empty+Num_1_1;
				NumText_1_2.text=string.Empty+Num_1_2;
				Changing[0]=false;
			}
			else
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				Wrong.Spawn(Sprite_1_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
	
	/// <summary>
	/// Handles the left number of pair 2, guarded by Changing[1].
	/// </summary>
	IEnumerator Button_2_1()      
	{
		if(TimeControl.isStart&&!Changing[1])
		{
			if(Num_2_1>Num_2_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				Changing[1]=true;
				Right.Spawn(Sprite_2_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(Change(Sprite_2_1,Sprite_2_2,NumText_2_1,NumText_2_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_2_1=UnityEngine.Random.Range(100,1000);
				Num_2_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_2_1==Num_2_2)
					Num_2_2=UnityEngine.Random.Range(100,1000);
				
				NumText_2_1.text=string.Empty+Num_2_1;
				NumText_2_2.text=string.Empty+Num_2_2;
				Changing[1]=false;
			}
			else
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				Wrong.Spawn(Sprite_2_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
	
	/// <summary>
	/// Handles the right number of pair 2; it shares Changing[1] with Button_2_1, so one hit locks
	/// both buttons.
	/// </summary>
	IEnumerator Button_2_2()      
	{
		if(TimeControl.isStart&&!Changing[1])
		{
			if(Num_2_1<Num_2_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				Changing[1]=true;
				Right.Spawn(Sprite_2_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(Change(Sprite_2_1,Sprite_2_2,NumText_2_1,NumText_2_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_2_1=UnityEngine.Random.Range(100,1000);
				Num_2_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_2_1==Num_2_2)
					Num_2_2=UnityEngine.Random.Range(100,1000);
				
				NumText_2_1.text=string.Empty+Num_2_1;
				NumText_2_2.text=string.Empty+Num_2_2;
				Changing[1]=false;
			}
			else
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				Wrong.Spawn(Sprite_2_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
	
	/// <summary>
	/// Handles the left number of pair 3, guarded by Changing[2].
	/// </summary>
	IEnumerator Button_3_1()      
	{
		if(TimeControl.isStart&&!Changing[2])
		{
			if(Num_3_1>Num_3_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				Changing[2]=true;
				Right.Spawn(Sprite_3_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(Change(Sprite_3_1,Sprite_3_2,NumText_3_1,NumText_3_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_3_1=UnityEngine.Random.Range(100,1000);
				Num_3_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_3_1==Num_3_2)
					Num_3_2=UnityEngine.Random.Range(100,1000);
				
				NumText_3_1.text=string.Empty+Num_3_1;
				NumText_3_2.text=string.Empty+Num_3_2;
				Changing[2]=false;
			}
			else
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				Wrong.Spawn(Sprite_3_1.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
		
	/// <summary>
	/// Handles the right number of pair 3; both pair 3 buttons share Changing[2].
	/// </summary>
	IEnumerator Button_3_2()      
	{
		if(TimeControl.isStart&&!Changing[2])
		{
			if(Num_3_1<Num_3_2)
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play(SoundRight);
				Score+=20;
				Changing[2]=true;
				Right.Spawn(Sprite_3_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
				
				yield return new WaitForSeconds(0.1f);
				
				StartCoroutine(Change(Sprite_3_1,Sprite_3_2,NumText_3_1,NumText_3_2));			
				
				yield return new WaitForSeconds(0.1f);
				
				Num_3_1=UnityEngine.Random.Range(100,1000);
				Num_3_2=UnityEngine.Random.Range(100,1000);
				
				while(Num_3_1==Num_3_2)
					Num_3_2=UnityEngine.Random.Range(100,1000);
				
				NumText_3_1.text=string.Empty+Num_3_1;
				NumText_3_2.text=string.Empty+Num_3_2;
				Changing[2]=false;
			}
			else
			{
				if(SoundManage.SoundOn)
					tk2dUIAudioManager.Instance.Play (SoundWrong);
				Wrong.Spawn(Sprite_3_2.transform.position+new Vector3(0,0,-0.03f)).transform.parent=transform;
			}
		}
	}
	
	/// <summary>
	/// Fades two sprites and two texts to transparent over 0.08s, holds for 0.08s, then fades them
	/// back over 0.08s. Both sprites take s1's RGB and both texts take t1's RGB, and alpha starts
	/// from 1 whatever it was before.
	/// </summary>
	IEnumerator Change(tk2dSprite s1, tk2dSprite s2,tk2dTextMesh t1,tk2dTextMesh t2)
	{
		float time=0.08f;
		float beginTime=Time.time;
		Color startColor0=new Color(s1.color.r,s1.color.g,s1.color.b,1);
		Color startColor1=new Color(t1.color.r,t1.color.g,t1.color.b,1);
		Color lastColor0=new Color(s1.color.r,s1.color.g,s1.color.b,0);
		Color lastColor1=new Color(t1.color.r,t1.color.g,t1.color.b,0);
		while(true)
		{
			// Yielding a plain value waits one frame.
			yield return 1;
			float yTime=Time.time-beginTime;
			// The loop ends on the first frame past 0.08s, so the last lerp may fall short; frames
			// at 0.05s and 0.10s, for example, leave alpha at 0.375 after the fade out.
			if(yTime>time)
				break;
			float smoothval=yTime/time;
			s1.color=Color.Lerp(startColor0,lastColor0,smoothval);
			s2.color=Color.Lerp(startColor0,lastColor0,smoothval);
			t1.color=Color.Lerp(startColor1,lastColor1,smoothval);
			t2.color=Color.Lerp(startColor1,lastColor1,smoothval);
		}
		yield return new WaitForSeconds(time);
		beginTime=Time.time;
		while(true)
		{
			yield return 1;
			float yTime=Time.time-beginTime;
			if(yTime>time)
				break;
			float smoothval=yTime/time;
			s1.color=Color.Lerp(lastColor0,startColor0,smoothval);
			s2.color=Color.Lerp(lastColor0,startColor0,smoothval);
			t1.color=Color.Lerp(lastColor1,startColor1,smoothval);
			t2.color=Color.Lerp(lastColor1,startColor1,smoothval);
		}
		// The exact start colours are set after the fade in, since the loop may stop short of full
		// alpha.
		s1.color=startColor0;
		s2.color=startColor0;
		t1.color=startColor1;
		t2.color=startColor1;
	}
		
	//防止第一次判断不生效bug
	IEnumerator FirstStartJuge()
	{
		// Keeps FirstStart set for 0.1s, so a repeated GameStart in that time does not reset the
		// round again.
		FirstStart=true;
		yield return new WaitForSeconds(0.1f);
		FirstStart=false;
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==11&&FirstStart==false)
		{
			StartCoroutine(FirstStartJuge());
			Score=0;
			// A fresh array clears all three locks for the new round.
			Changing=new bool[3];
			RandomNum();
		}
	}
	
	private void GameOver()
	{
		// Level 11 saves to index 10, just as the other levels here save level n at index n-1.
		DataControl.gamedata[10].currentScore=Score;
	}
}

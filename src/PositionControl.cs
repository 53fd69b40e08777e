/*
 * Builds the level 10 board and its coin. GameStart fills the static 9 by 7 position grid with
 * alternating Cube_10 cells and places a coin on a random cell. HorseControl reads the grid to
 * move, and after a coin is eaten it sets createCoin, which Update turns into a new coin while the
 * timer runs. Score is static so that HorseControl can add to it.
 */
using System;
using UnityEngine;
using System.Collections;

public class PositionControl : MonoBehaviour {

	public Cube_10 cube_1;
	public Cube_10 cube_2;
	
	public GameObject CoinObj;
	private GameObject Coin;
	
	private void Awake() {
		cube_1.CreatePool();
		cube_2.CreatePool();
	}
	
	/// <summary>
	/// Indexed as [column 0-8, row 0-6].
	/// </summary>
	public static Vector3[,] position=new Vector3[9,7];
	/// <summary>
	/// Set before each Spawn so the new Cube_10 can read its indices in Awake.
	/// </summary>
	public static int position_I=0;
	public static int position_J=0;
	public static bool createCoin=false;
	public static int Score=0;
	public tk2dTextMesh ScoreText;
	private bool FirstStart=false;
	
	private void OnEnable() {
		GameEventManager.GameStart+=GameStart;
		GameEventManager.GameOver+=GameOver;
	}
	
	private void OnDisable() {
		GameEventManager.GameStart-=GameStart;
		GameEventManager.GameOver-=GameOver;
	}
	
	// Update is called once per frame
	void Update () {
		if(createCoin==true&&TimeControl.isStart)
			CreateCoin();
		
		if(SceneControl.recycle)
			Destroy(Coin);
		
		ScoreText.text=string.Empty+Score;
		
	}
	
	void CreateCoin()
	{
		createCoin=false;
		Vector3 offset=new Vector3(0,0,-0.02f);
		int I=UnityEngine.Random.Range(0,9);
		int J=UnityEngine.Random.Range(0,7);
		// Rerolls while the cell is the horse's, so the coin never appears under it; 62 of the 63
		// cells qualify.
		while(I==HorseControl.Current_I&&J==HorseControl.Current_J)
		{
			I=UnityEngine.Random.Range(0,9);
			J=UnityEngine.Random.Range(0,7);
		}
		Coin=Instantiate(CoinObj,position[I,J]+offset,Quaternion.identity) as GameObject;
	}
		
	void CreateCube()    //动态生成方块
	{
		for(int i=0;i<7;i++)
		{
			for(int j=0;j<9;j++)
			{
				// Cells are 0.72 apart, so column 2, row 3 gives (-1.7+1.44, -2.4+2.16) = (-0.26,
				// -0.24). An even i+j uses cube_1 and an odd one uses cube_2, forming a
				// checkerboard.
				position[j,i]=new Vector3(-1.7f+0.72f*j,-2.4f+0.72f*i,-0.01f);
				if((i+j)%2==0)
				{
					position_I=j;
					position_J=i;
					cube_1.Spawn(position[j,i]).transform.parent=transform;
				}
				else
				{
					position_I=j;
					position_J=i;
					cube_2.Spawn(position[j,i]).transform.parent=transform;
				}
			}
		}
	}
		
	//防止第一次判断不生效bug
	IEnumerator FirstStartJuge()
	{
		FirstStart=true;
		yield return new WaitForSeconds(0.1f);
		FirstStart=false;
	}
		
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==10&&FirstStart==false)
		{
			StartCoroutine(FirstStartJuge());
			Score=0;
			CreateCube();
			CreateCoin();
		}
	}
	
	private void GameOver()
	{
		DataControl.gamedata[9].currentScore=Score;
	}
}

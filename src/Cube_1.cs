/*
 * Builds the level 1 board and keeps its score. On GameStart it fills a 20 by 20 grid with
 * randomly chosen block prefabs parented to this object and resets the static Score, which
 * CubeDestroy raises as blocks are swept away. Update copies Score into ScoreText every frame, and
 * GameOver saves it in gamedata[0].
 */
using System;
using UnityEngine;
using System.Collections;

public class Cube_1 : MonoBehaviour {

	public GameObject Prefab_0;
	public GameObject Prefab_1;
	public GameObject Prefab_2;
	public GameObject Prefab_3;
	public GameObject Prefab_4;
	public GameObject Prefab_5;
	public GameObject Prefab_6;	
	public GameObject Prefab_7;
	public GameObject Prefab_8;
	public GameObject Prefab_9;
	public GameObject Prefab_10;
	public GameObject Prefab_11;	
	public GameObject Prefab_12;
	public GameObject Prefab_13;
	public GameObject Prefab_14;
	public GameObject Prefab_15;
	public GameObject Prefab_16;
	
	private bool FirstStart=false;
	public static int Score;			//得分
	public tk2dTextMesh ScoreText;		//显示得分
	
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
		ScoreText.text=string.Empty+Score;
	}
	
	void CreateCube()    //动态生成方块
	{
		for(int i=0;i<20;i++)
		{
			for(int j=0;j<20;j++)
			{
				// Integer Range excludes the upper bound, so rand runs from 0 to 16, one value per
				// prefab field.
				int rand=UnityEngine.Random.Range(0,17);
				// The compiler can't see that the switch covers every value, so go needs a
				// starting value.
				GameObject go=Prefab_0;
				switch(rand)
				{
				case 0:
					go=Prefab_0;
					break;
				case 1:
					go=Prefab_1;
					break;
				case 2:
					go=Prefab_2;
					break;
				case 3:
					go=Prefab_3;
					break;
				case 4:
					go=Prefab_4;
					break;
				case 5:
					go=Prefab_5;
					break;
				case 6:
					go=Prefab_6;
					break;
				case 7:
					go=Prefab_7;
					break;
				case 8:
					go=Prefab_8;
					break;
				case 9:
					go=Prefab_9;
					break;
				case 10:
					go=Prefab_10;
					break;
				case 11:
					go=Prefab_11;
					break;
				case 12:
					go=Prefab_12;
					break;
				case 13:
					go=Prefab_13;
					break;
				case 14:
					go=Prefab_14;
					break;
				case 15:
					go=Prefab_15;
					break;
				case 16:
					go=Prefab_16;
					break;
				}
				GameObject clone=Instantiate(go,go.transform.position,Quaternion.identity) as GameObject;
				clone.transform.parent=transform;
	
				tk2dSprite clonesprite=clone.GetComponent<tk2dSprite>();
				// Each cell is offset from the prefab's own position by 1.2 widths per column and
				// 1.1 heights per row, then shifted by -1.5 and -2.8. With a sprite 0.2 wide,
				// column 3 lands at 3*0.2*1.2-1.5 = -0.78 from the prefab's x.
				Vector3 position=new Vector3(clonesprite.transform.position.x+(j*clonesprite.GetBounds().size.x*1.2f)-1.5f,
					clonesprite.transform.position.y+(i*clonesprite.GetBounds().size.y*1.1f)-2.8f,-0.02f);
				clonesprite.transform.position=position;
			}
		}
	}
	
	
	//防止第一次判断不生效bug
	IEnumerator FirstStartJuge()
	{
		// Blocks a second GameStart within 0.1s, which would otherwise build another 400 blocks
		// over the first.
		FirstStart=true;
		yield return new WaitForSeconds(0.1f);
		FirstStart=false;
	}
	
	private void GameStart()
	{
		if(SceneControl.LevelSceneNum==1&&FirstStart==false)
		{
			StartCoroutine(FirstStartJuge());
			CreateCube();
			
			Score=0;
		}
	}
	
	private void GameOver()
	{
		DataControl.gamedata[0].currentScore=Score;
	}
}

/*
 * Shows one of four scene GameObjects at a time and switches between them on string messages.
 * OnEnable builds a name-to-object table and subscribes both SwitchScene overloads, Start shows
 * Scene01, and SwitchScene hides the current object and shows the named one, either at once or
 * timed by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SceneManage : MonoBehaviour {
	
	public GameObject Scene01;
	public GameObject Scene02;
	public GameObject Scene03;
	public GameObject Scene04;
	
	private string CurrentSceneName;
	private GameObject CurrentScene;
	private GameObject LoadScene;
	private Hashtable SceneTable;

	void OnEnable(){
		SceneTable = new Hashtable();
		SceneTable.Add("Scene01",Scene01);
		SceneTable.Add("Scene02",Scene02);
		SceneTable.Add("Scene03",Scene03);
		SceneTable.Add("Scene04",Scene04);
		Messenger.AddListener<string>("switchScene",SwitchScene);
		Messenger.AddListener<string,float>("switchSceneDelay",SwitchScene);
	}
	
	void OnDisable(){
		Messenger.RemoveListener<string>("switchScene",SwitchScene);
		Messenger.RemoveListener<string,float>("switchSceneDelay",SwitchScene);
	}
	
	void Start(){
		//Test Flow
		CurrentSceneName = "Scene01";
		// Start runs after OnEnable, so the table is already filled when this lookup runs.
		CurrentScene = SceneTable[CurrentSceneName] as GameObject;
		
		CurrentScene.SetActive(true);
	}
	
	
	void SwitchScene(string LoadSceneName){
		// An unknown name only logs, and the current object stays active.
		if(SceneTable.Contains(LoadSceneName)){
			LoadScene = SceneTable[LoadSceneName] as GameObject;
			CurrentScene.SetActive(false);
			CurrentScene = LoadScene;
			CurrentSceneName = LoadSceneName;
			CurrentScene.SetActive(true);			
		}			
		else{
			Debug.Log("No find "+LoadSceneName);
		}
	}
	
	void SwitchScene(string LoadSceneName,float DelayTime){
		if(SceneTable.Contains(LoadSceneName)){
			LoadScene = SceneTable[LoadSceneName] as GameObject;
			// The name changes at once, but CurrentScene changes only when a coroutine finishes,
			// and the coroutines read LoadScene when they resume.
			CurrentSceneName = LoadSceneName;
			
			// With a delay of 2, the old object hides now and the new one shows 2 seconds later.
			// With a delay of -2, the new one shows now and the old one hides after 2 seconds, so
			// both are visible in between.
			if(DelayTime >= 0f){
				CurrentScene.SetActive(false);
				StartCoroutine(WaitForLoadScene(DelayTime));	
			}
			
			if(DelayTime < 0f){
				LoadScene.SetActive(true);
				StartCoroutine(WaitForCurrentScene(-DelayTime));
			}
			
			
		}
		else{
			Debug.Log("No find "+LoadSceneName);
		}
	}
	
	IEnumerator WaitForLoadScene(float time){
		yield return new WaitForSeconds(time);
		CurrentScene = LoadScene;
		CurrentScene.SetActive(true);
	}
	
	IEnumerator WaitForCurrentScene(float time){
		yield return new WaitForSeconds(time);
		CurrentScene.SetActive(false);
		CurrentScene = LoadScene;
	}
	
	
}

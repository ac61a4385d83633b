/*
 * A singleton that persists across scenes and holds the stage table. SceneLoad records the chosen
 * index and loads the battle scene. The three properties then read that stage's map node prefab,
 * node count and boss from stageList.
 */
using UnityEngine;

public class StageLoader : MonoBehaviour {
	public static StageLoader instance = null;
	public cityFighter.StageInformationClass[] stageList;
	public int chosenStageNo;

	public GameObject MapNodePrefab{
		get { return stageList[chosenStageNo].mapNodePrefab; }
	}
	public int MapNodeQty {
		get { return stageList[chosenStageNo].nodeQty;}
	}
	public GameObject BossEnemyPrefab {
		get {return stageList[chosenStageNo].BossEnemy;}
	}
	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
		} else if (instance != null) {
			// A later copy destroys itself, so the first instance and its chosen stage survive.
			Destroy(gameObject);
		}
	}
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SceneLoad(int no){
		chosenStageNo = no;
		Application.LoadLevel ("battle");
	}
}

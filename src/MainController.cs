/*
 * Loads saved character data when it wakes and saves again before switching to a stage scene
 * chosen by index into stageNmae. It can also delete both save files and reset progress.
 */
using UnityEngine;
using System.IO;

public class MainController : MonoBehaviour {
	public static MainController instance = null;

    public string[] stageNmae;

	void Awake () {
		if (instance == null) {
			instance = this;
		}else if (instance != null){
			Destroy (gameObject);
		}

		CharacterData.instance.load ();
	}
	
    public void ScenLoad(int stageNo){
        CharacterData.instance.save();
        Application.LoadLevel(stageNmae[stageNo]);
    }

    public void deleteSaveData(){
        if (File.Exists (Application.persistentDataPath + "/CharacterDataSave.dat")) {
            File.Delete(Application.persistentDataPath + "/CharacterDataSave.dat");
        }
        if (File.Exists (Application.persistentDataPath + "/save.dat")) {
            File.Delete(Application.persistentDataPath + "/save.dat");
        }
        // Deleting the files leaves the loaded values in memory, so gold, exp, owned talents and
        // stage progress are cleared by hand before main is reloaded.
        loot.instance.gold = 0;
        loot.instance.exp = 0;
        CharacterData.instance.OwnedTalentList.Clear ();
        CharacterData.instance.stageProgress = 0;

        Application.LoadLevel ("main");
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

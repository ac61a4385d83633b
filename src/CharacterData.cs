/*
 * Keeps the player's owned talents and stage progress on a single shared instance, and writes them
 * to or reads them from a binary file under the persistent data path. Talents are held as
 * GameObject references: save stores only their names, and load maps each name back to an entry of
 * TalentPrefabList, so only talents listed there survive a save and reload. Both save and load
 * also call loot.instance after handling this file. isOwnedPreTalent checks a talent's
 * prerequisites against the owned list.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class CharacterData : MonoBehaviour {

    [System.Serializable]
    class CharacterSaveData {
        public string[] unlockTalentList;
        public int stageProgress; 
    }

    public static CharacterData instance = null;

    // store all owned talents
    public ArrayList OwnedTalentList = new ArrayList();
    public GameObject[] TalentPrefabList;

    public int stageProgress;

    /// <summary>
    /// The first object to run Awake becomes the shared instance, and any later copy destroys its
    /// whole GameObject, so only one copy holds the talent list.
    /// </summary>
    void Awake() {
        if (instance == null) {
            instance = this;
        }
        else if (instance != null) {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () {
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void addIntoOwnedTalentList(GameObject talentObj) {
        OwnedTalentList.Add(talentObj);
    }

    public bool isInOwnedTalentList(GameObject talentObj) {
        return OwnedTalentList.Contains(talentObj);
    }

    /// <summary>
    /// Returns true only if every entry in the talent's preTalentObj is owned, and also when there
    /// are none, stopping at the first missing one. For example, with prerequisites A and B and
    /// only A owned, A gives true, then B gives false and ends the loop. The object must have a
    /// Talent component.
    /// </summary>
    public bool isOwnedPreTalent(GameObject talentObj) {
        Talent talent = talentObj.transform.GetComponent<Talent>();
        bool retVal = true;
        for (int i = 0; i < talent.preTalentObj.Length; i++) {
            if (isInOwnedTalentList(talent.preTalentObj[i])) {
                retVal = true;
                continue;
            }
            else {
                retVal = false;
                break;
            }
        }

        return retVal;
    }

    public void save() {
        FileStream file;
        if (File.Exists(Application.persistentDataPath + "/CharacterDataSave.dat")) {
            file = File.Open(Application.persistentDataPath + "/CharacterDataSave.dat", FileMode.Open);
        }
        else { 
            file = File.Open(Application.persistentDataPath + "/CharacterDataSave.dat", FileMode.CreateNew);
        }
        Debug.Log(Application.persistentDataPath+ "/CharacterDataSave.dat");
        CharacterSaveData data = new CharacterSaveData();
        data.stageProgress = stageProgress;
        data.unlockTalentList = talentArrayListToStringList();

        // The layout is an Int32 stage progress, an Int32 talent count, then each talent name as a
        // length-prefixed string. load reads in the same order, so the two methods must change
        // together.
        BinaryWriter writer = new BinaryWriter(file);
        writer.Write(data.stageProgress);
        writer.Write(data.unlockTalentList.Length);
        for (int i = 0; i < data.unlockTalentList.Length; i++) {
            writer.Write(data.unlockTalentList[i]);
        }
        writer.Flush();
        file.Close();

        // Loot data is saved only after this file has been closed.
        loot.instance.save();
        Debug.Log("Game Saved");
    }

    public void load() {
        // Without a save file, the current progress and talents stay as they are, but loot still
        // loads.
        if (File.Exists(Application.persistentDataPath + "/CharacterDataSave.dat")) {

            FileStream file = File.Open(Application.persistentDataPath + "/CharacterDataSave.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            CharacterSaveData data = new CharacterSaveData();
            data.stageProgress = reader.ReadInt32();
            int count = reader.ReadInt32();
            data.unlockTalentList = new string[count];
            for (int i = 0; i < count; i++) {
                data.unlockTalentList[i] = reader.ReadString();
            }
            file.Close();

            stageProgress = data.stageProgress;
            // Replaces the owned list; a name with no matching prefab is dropped.
            talentStringListToTalentArray(data.unlockTalentList);
        }
        loot.instance.load();
        Debug.Log("Game Loaded");
    }

    /// <summary>
    /// Talents are stored by GameObject name, which is the key load uses to find them again in
    /// TalentPrefabList.
    /// </summary>
    private string[] talentArrayListToStringList() {
        string[] retVal = new string[OwnedTalentList.Count];
        for (int i = 0; i < OwnedTalentList.Count; i++) {
            GameObject tempTalentObj = OwnedTalentList[i] as GameObject;
            retVal[i] = tempTalentObj.name;
        }
        
        return retVal;
    }    

    private void talentStringListToTalentArray(string[] list) {
        OwnedTalentList.Clear();
        for (int i = 0; i < list.Length; i++) {
            GameObject talentObj = talentStringToTalentGameObject(list[i]);
            if (talentObj != null) OwnedTalentList.Add(talentObj);
        }
    }

    /// <summary>
    /// Returns the first prefab whose name matches exactly, or null if none does.
    /// </summary>
    private GameObject talentStringToTalentGameObject(string talentName) {
        for (int i = 0; i < TalentPrefabList.Length; i++) {
            if (TalentPrefabList[i].name == talentName)
                return TalentPrefabList[i];
        }
        return null;
    }
}

/*
 * Singleton keeping the player's exp and gold across scene loads. It stores them as two Int32
 * values, gold then exp, in save.dat under persistentDataPath. In Awake the first instance is kept
 * and any later one destroys its whole GameObject; Start loads the file and marks the object
 * DontDestroyOnLoad.
 */
using UnityEngine;

using System.IO;

public class loot : MonoBehaviour {

    public int exp;
    public int gold;
    public static loot instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(gameObject);
        }
    }
	// Use this for initialization
	void Start () {
        load();
        DontDestroyOnLoad(gameObject);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void save()
    {
        FileStream file;
        if (File.Exists(Application.persistentDataPath + "/save.dat"))
        {
            // An existing file is opened without truncation, so its first 8 bytes are overwritten
            // in place.
            file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
        }
        else
        {
            file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.CreateNew); 
        }
        
        Debug.Log(Application.persistentDataPath + "/save.dat");

        playerData data = new playerData();
        // Reads from the kept instance, which is this object whenever this one survived Awake.
        data.gold = instance.gold;
        data.exp = instance.exp;
        BinaryWriter writer = new BinaryWriter(file);
        // Writes 4 bytes per int; load must read in the same gold-then-exp order.
        writer.Write(data.gold);
        writer.Write(data.exp);
        // Closing the writer also closes the file stream.
        writer.Close();
    }

    public void load()
    {
        if (File.Exists(Application.persistentDataPath + "/save.dat"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            playerData data = new playerData();
            // A file shorter than 8 bytes makes these reads throw EndOfStreamException.
            data.gold = reader.ReadInt32();
            data.exp = reader.ReadInt32();
            reader.Close();

            instance.gold = data.gold;
            instance.exp = data.exp;
        }
    }

    [System.Serializable]
    class playerData
    {
        public int gold;
        public int exp;
    }
}

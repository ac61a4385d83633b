using UnityEngine;
using System.Collections;

/// <summary>
/// One location in the chain, holding its terrain choice, enemies, roads and music.
/// </summary>
public class MapNode : MonoBehaviour {

    public GameObject TerrainPrefab;
    public GameObject[] TerrainPrefabList;
    public ArrayList roads = new ArrayList();
    public GameObject[] EnemyType;
    //how many enemy will show up in this map
    public int EnemyQty;

    public bool isEndNode;
    public AudioClip[] BGMList;

    /// <summary>
    /// BGMList needs two clips: index 1 for the end node and index 0 for every other node.
    /// </summary>
    public AudioClip BGM { 
        get{
            if(isEndNode){
                return BGMList[1];
            }
            return BGMList[0] ; 
        }
    }

	// Use this for initialization
	void Awake () {
        //change Terrain
        int TerrainSeed = Random.Range(0,TerrainPrefabList.Length);
        Debug.Log (gameObject + " Map Node Seed is" + TerrainSeed);
        // Once Awake runs, a TerrainPrefab set in the inspector is replaced by a random pick from
        // TerrainPrefabList.
        TerrainPrefab = TerrainPrefabList[TerrainSeed];

    }

    /// <summary>
    /// Roads are only logged by ShowRoads; movement uses MapController.ConnectionMap.
    /// </summary>
    public void AddNewRoad(GameObject destObj){
        roads.Add(new roadClass(destObj));
    }

    public void ShowRoads(){
        for(int i = 0 ; i < roads.Count ; i++){
            roadClass thisRoad = roads[i] as roadClass;
            Debug.Log (transform.gameObject + "connection ["+i+"] = "+ thisRoad.destination.ToString());
        }
    }

    [System.Serializable]
    public class roadClass{
        public GameObject destination;

        public roadClass(GameObject obj){
            destination = obj;
        }
    }

}

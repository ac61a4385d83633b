/*
 * Builds a random map of nodes on a grid and links them into one path, keeping the player's place
 * as an index along it. Start generates the nodes, then connects node i to node i+1 and records
 * that link in column 0 of ConnectionMap, which PlayerMove follows. Unlike MapController, it marks
 * no end node and loads no terrain or enemies.
 */
using UnityEngine;
using System.Collections;

public class RandomMapGenerater : MonoBehaviour {

    public GameObject MapNodePrefab;
    public int MapNodeQty = 10;
    public Vector3 MapStartCoordinate = new Vector3(600, 0, 600);
    public float MapWidth;
    public float MapHeight;
    public int PlayerLocation;
    public ArrayList MapNodes = new ArrayList() ;
    public ArrayList NodesConnection = new ArrayList();
    public float MinDistanceBetweenNodes = 30;
    public float GridSize = 10;
    /// <summary>
    /// Rows are node indices, so at most 100 nodes fit; columns are move-button numbers.
    /// </summary>
    public int[,] ConnectionMap = new int[100 , 5];

	// Use this for initialization
	void Start () {
        GenerateRandomMap();
        NodesConnect();
	}
	
	// Update is called once per frame
	void Update () {
	}


    public void GenerateRandomMap(){
        Vector3 coordinate;
        for (int i = 0; i < MapNodeQty; i++) {
            float x , z;
            do{
                // The int cast picks a whole cell, and GridSize/2 centres the node in it: with
                // GridSize 10, cell 7 gives 75.
                x = (int)  Random.Range(1,MapWidth/GridSize) * GridSize + GridSize/2;
                z = (int)  Random.Range(1,MapHeight/GridSize)* GridSize + GridSize/2;
                coordinate = new Vector3(x,0,z) + MapStartCoordinate;
            }while(isNearOtherNodes(coordinate , GridSize));
            GameObject thisMapNode = Instantiate(MapNodePrefab, coordinate , Quaternion.identity) as GameObject;
            thisMapNode.name = "MapNode["+i+"]";
            MapNodes.Add(thisMapNode);
        }   
    }

    private bool isNearOtherNodes(Vector3 pos , float distant){
        for(int i = 0 ; i < MapNodes.Count ; i ++){
            GameObject thisNode = MapNodes[i] as GameObject;
            if(Vector3.Distance(pos , thisNode.transform.position) < MinDistanceBetweenNodes ){
                return true;
            }
        }
        return false;
    }

    private void NodesConnect(){
        for(int i = 0 ; i < MapNodes.Count ; i ++){
            if(i + 1 < MapNodes.Count){
                GameObject nodeA = MapNodes[i] as GameObject;
                GameObject nodeB = MapNodes[i+1] as GameObject;
                nodeA.transform.GetComponent<MapNode>().AddNewRoad(nodeB);
                ConnectionMap[i,0] = i+1;
            }
        }
    }

    private void ShowAllRoads(){
        for(int i = 0 ; i < MapNodes.Count ; i ++){
            GameObject thisNode = MapNodes[i] as GameObject;
            thisNode.transform.GetComponent<MapNode>().ShowRoads();
        }
    }

    public void  PlayerMove(int buttonNo){
        // NodesConnect fills only column 0, so button 0 advances one node along the path.
        PlayerLocation =  ConnectionMap[PlayerLocation , buttonNo];
        Debug.Log (PlayerLocation);
    }
    private void loadMapNode(int mapNo){
    }
}

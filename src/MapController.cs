/*
 * Runs one stage: it builds a random chain of map nodes, moves the player along it, and decides
 * after each arrival whether a fight, the level-up panel, the map buttons or the stage end comes
 * next. Start copies the node count and prefab from StageLoader, generates the nodes, links each
 * one to the next, then loads terrain and enemies for PlayerLocation. PlayerMove repeats the
 * terrain-and-enemy step for each new node. SpawnEnemy either starts a battle or ends the stage
 * through passMap. passMap and GameOver both add gold to loot and save through CharacterData.
 */
using UnityEngine;
using System.Collections;

public class MapController : MonoBehaviour {
    public static MapController instance;
    public GameObject MapNodePrefab;
    public int MapNodeQty = 10;
    public Vector3 MapStartCoordinate = new Vector3(600, 0, 600);
    public float MapWidth = 300;
    public float MapHeight = 300;
    public int PlayerLocation;
    /// <summary>
    /// Nodes are kept in creation order; a node's index here is the id used by PlayerLocation and
    /// ConnectionMap.
    /// </summary>
    public ArrayList MapNodes = new ArrayList();
    public ArrayList NodesConnection = new ArrayList();
    public float MinDistanceBetweenNodes = 30;
    public float GridSize = 10;
    /// <summary>
    /// Row i lists the nodes reachable from node i, one column per move button; NodesConnect fills
    /// only column 0, and node indices must stay below 100 to fit.
    /// </summary>
    public int[,] ConnectionMap = new int[100 , 5];

    public bool isInBattle;
    /// <summary>
    /// Gold earned in this stage is kept apart from loot.gold until the stage ends: passMap adds
    /// all of it, GameOver half.
    /// </summary>
    public int goldGainInStage;

    private GameObject currentTerrain;
    public Transform terrainLocation;
    public Transform enemyLocation;

    public GameObject battleButtonGroup;
    public GameObject moveButtonGroup;
    public GameObject upgradButtonGroup;
    public GameObject gameOverButtonGroup;

    public GameObject player;
    public GameObject stagePassTxt;
    public GameObject failedTxt;

    void Start () {
        if(instance == null){
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
        }
        //make a map
        MapNodeQty = StageLoader.instance.MapNodeQty;
        MapNodePrefab = StageLoader.instance.MapNodePrefab;
        GenerateRandomMap();
        NodesConnect();
        LoadMapNodeTerrain(PlayerLocation);
        SpawnEnemy(PlayerLocation);
    }
    
    void Update () {
    
    }

    public void GenerateRandomMap(){
        Vector3 coordinate;
        for (int i = 0; i < MapNodeQty; i++) {
            float x , z;
            do{
                // The cast snaps to a whole grid cell before scaling, and adding GridSize/2
                // centres the node in that cell. Example: with MapWidth 300 and GridSize 10 the
                // draw is from 1 to 30; 12.7 becomes 12, which gives x = 125, or 725 after adding
                // MapStartCoordinate.
                x = (int)  Random.Range(1,MapWidth/GridSize) * GridSize + GridSize/2;
                z = (int)  Random.Range(1,MapHeight/GridSize)* GridSize + GridSize/2;
                coordinate = new Vector3(x,0,z) + MapStartCoordinate;
            }while(isNearOtherNodes(coordinate , GridSize));
            GameObject thisMapNode = Instantiate(MapNodePrefab, coordinate , Quaternion.identity) as GameObject;
            thisMapNode.name = "MapNode["+i+"]";
            MapNodes.Add(thisMapNode);
        }   
        choseEndNode ();
    }

    private void choseEndNode(){
        // The last node created becomes the end node, which is also the far end of the chain built
        // by NodesConnect. With no nodes the index is -1 and the lookup throws.
        int lastMapNo = MapNodes.Count -1 ;
        GameObject lastMap = MapNodes[lastMapNo] as GameObject;
        lastMap.transform.GetComponent<MapNode> ().isEndNode = true;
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
                // Road i leads to node i+1, so the map is one path from node 0 to the end node,
                // and the end node's row keeps its default of 0.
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
        // PlayerLocation must change before LoadMapNodeTerrain runs, because MusicPlayer picks the
        // music from PlayerLocation, not from the argument. The old terrain is destroyed first so
        // terrains don't pile up at terrainLocation.
        PlayerLocation =  ConnectionMap[PlayerLocation , buttonNo];

        //destroy old map terrin
        Destroy (currentTerrain);

        //load new map terrain
        LoadMapNodeTerrain (PlayerLocation);

        //spawn enemy
        SpawnEnemy (PlayerLocation);

        Debug.Log (PlayerLocation);
    }
    private void LoadMapNodeTerrain(int mapNo){
        GameObject mapNodeObj = MapNodes [mapNo] as GameObject;
        GameObject terrainPrefab = mapNodeObj.transform.GetComponent<MapNode> ().TerrainPrefab;     
        currentTerrain = Instantiate (terrainPrefab,terrainLocation.position,terrainLocation.rotation) as GameObject;
        MusicPlayer.instance.PlayBGMByMapNode ();
    }

    public void SpawnEnemy(int mapNo){
        GameObject mapNodeObj = MapNodes [mapNo] as GameObject;
        MapNode thisMapNode =  mapNodeObj.transform.GetComponent<MapNode> ();
        // Each call uses up one enemy: with EnemyQty 2, the first two calls start fights and the
        // third takes the no-enemy branch.
        if(thisMapNode.EnemyQty > 0){
            GameObject newEnemy ;
            //if this map node is end node, summon the bosss
            if(thisMapNode.isEndNode){
                newEnemy = Instantiate (StageLoader.instance.BossEnemyPrefab, enemyLocation.position, enemyLocation.rotation) as GameObject;
            }else{
                //pick a enemy type randomly
                int enemyType = Random.Range (0, thisMapNode.EnemyType.Length);
                // The int overload excludes the upper bound, so any index from 0 to
                // EnemyType.Length - 1 can be picked.
                newEnemy = Instantiate (thisMapNode.EnemyType [enemyType], enemyLocation.position, enemyLocation.rotation) as GameObject;
            }
            player.transform.GetComponent<Unit> ().target = newEnemy;
            newEnemy.transform.GetComponent<Unit> ().target = player;
            thisMapNode.EnemyQty --;
            SwitchUIGroup (cityFighter.UIButtonGroup.Battle);
            isInBattle = true;
        }else{
            isInBattle = false;

            if(thisMapNode.isEndNode){
                SwitchUIGroup(cityFighter.UIButtonGroup.None);
                passMap();
            }else{
                // When an ordinary node has no enemy left, a pending level-up is shown before the
                // move buttons.
                if(LevelUPinCombat.instance.isLevelUP){
                    LevelUPinCombat.instance.loadUpgradePanel();
                }else{
                  SwitchUIGroup(cityFighter.UIButtonGroup.Map);
                }
            }
        }
    }

    /// <summary>
    /// Battle shows the battle buttons, Map the move buttons, LevelUP the upgrade buttons and
    /// GameOver the game-over buttons. Any other value, None too, changes nothing.
    /// </summary>
    public void SwitchUIGroup(int no){
        if(no == cityFighter.UIButtonGroup.Battle){
            battleButtonGroup.SetActive(true);
            moveButtonGroup.SetActive(false);
            upgradButtonGroup.SetActive(false);
            gameOverButtonGroup.SetActive(false);
        }else if(no == cityFighter.UIButtonGroup.Map){
            battleButtonGroup.SetActive(false);
            moveButtonGroup.SetActive(true);
            upgradButtonGroup.SetActive(false);
            gameOverButtonGroup.SetActive(false);
        }else if(no == cityFighter.UIButtonGroup.LevelUP){
            battleButtonGroup.SetActive(false);
            moveButtonGroup.SetActive(false);
            upgradButtonGroup.SetActive(true);
            gameOverButtonGroup.SetActive(false);
        }else if (no == cityFighter.UIButtonGroup.GameOver){
            battleButtonGroup.SetActive(false);
            moveButtonGroup.SetActive(false);
            upgradButtonGroup.SetActive(false);
            gameOverButtonGroup.SetActive(true);
        }
    }

    public void passMap(){
        SwitchUIGroup(cityFighter.UIButtonGroup.None);
        stagePassTxt.SetActive(true);

        // chosenStageNo is read here, before StageLoader's object is destroyed below; stagePassTxt
        // stays up during the three-second Invoke delay.
        CharacterData.instance.stageProgress = StageLoader.instance.chosenStageNo +1;
        loot.instance.gold += goldGainInStage;
        CharacterData.instance.save();

        //destroy the stage Driver
        Destroy (StageLoader.instance.gameObject);

        //back to main scene
        Invoke ("loadMainScene" , 3);
    }

    public void GameOver(){
        failedTxt.SetActive(true);
        UIPlayTween tweener = failedTxt.transform.GetComponent<UIPlayTween>();
        tweener.Play (true);
        // Integer division rounds down: 75 gold gained gives 37.
        loot.instance.gold += goldGainInStage/2;
        CharacterData.instance.save ();
        Destroy (StageLoader.instance.gameObject);
        // loadMainScene sets timeScale back to 1; this matters because timeScale is global and
        // would otherwise stay 0 in the next scene.
        Time.timeScale = 0;
    }

    public void ShowGameOverButton(){
        SwitchUIGroup (cityFighter.UIButtonGroup.GameOver);
    }

    public void loadMainScene(){
        Time.timeScale = 1;
        loot.instance.save ();
        Application.LoadLevel ("main");
    }

    /// <summary>
    /// Runs SpawnEnemy for the player's current node.
    /// </summary>
    public void SpawnEnemy(){
        SpawnEnemy (PlayerLocation);
    }
}

/*
 * Tracks the player's level within a stage and turns collected experience into upgrade choices.
 * The level-up test compares loot.instance.exp with the requiredExp of the row after Level. When
 * that test passes, loadUpgradePanel fills the upgrade buttons from that row, and loadUpgradItem
 * applies the chosen item, raises Level and returns to the map buttons. Start sets exp to zero, so
 * thresholds count only what is gained in the current stage.
 */
using UnityEngine;

public class LevelUPinCombat : MonoBehaviour {

    public static LevelUPinCombat instance = null;
    /// <summary>
    /// Row n holds the requirement and items for reaching level n; with Level starting at 1, the
    /// first row read is row 2.
    /// </summary>
    public upgradeTableClass[] upgradeTable;
    public GameObject EXPBar;
    public GameObject MoneyBar;
    public int Level = 1;
    public bool isLevelUP { 
        get{
            // Level + 1 indexes the next level's row; on the table's last row there is none.
            if(Level + 1 < upgradeTable.Length && loot.instance.exp >= upgradeTable[Level+1].requiredExp){
                return true; 
            }
            return false;
        }
    }

    // Use this for initialization

    void Awake () {
        if (instance == null) {
            instance = this;
        }else if (instance != null){
            Destroy (gameObject);
        }
    }

    void Start () {
        loot.instance.exp=0;
        if(EXPBar == null){
            EXPBar = GameObject.Find ("EXPBAR");
        }
        updateEXPBar();
        if(MoneyBar == null){
            MoneyBar = GameObject.Find ("MoneyLabel");
        }
        updateMoneyBar ();
    }
    
    void Update () {
    
    }

    public void levelUpcheck(){
        if(isLevelUP){
            loadUpgradePanel();
        }
    }

    public void loadUpgradePanel(){

        MapController.instance.SwitchUIGroup(cityFighter.UIButtonGroup.LevelUP);

        // There is one button per child of Grid. Buttons past the row's item count are hidden and
        // made unclickable, so a row with 2 items on a grid of 4 leaves the last 2 off.
        for(int i = 0 ; i < MapController.instance.upgradButtonGroup.transform.FindChild("Grid").childCount ; i ++){
            UILabel itemLabel = MapController.instance.upgradButtonGroup.transform.FindChild ("Grid").GetChild(i).FindChild("Label").GetComponent<UILabel>();
            if(i < upgradeTable[Level + 1].upgradeItemObj.Length){
                UpgradeItem thisItem = upgradeTable[Level + 1].upgradeItemObj[i].transform.GetComponent<UpgradeItem>();
                itemLabel.transform.parent.GetComponent<UISprite>().enabled = true;
                itemLabel.transform.parent.GetComponent<UIButton>().enabled = true;
                itemLabel.text = thisItem.desc;
            }else{
                itemLabel.transform.parent.GetComponent<UISprite>().enabled = false;
                itemLabel.transform.parent.GetComponent<UIButton>().enabled = false;
            }
        }
    }

    public void loadUpgradItem(int no){
        UpgradeItem item = upgradeTable[Level + 1].upgradeItemObj[no].transform.GetComponent<UpgradeItem>();
        if(item != null){
            item.load();
        }

        // exp is not reduced on level-up, so each row's requiredExp must be a higher total than
        // the row before, or the next check passes at once.
        Level =Level+1;

        //open the UI button group
        MapController.instance.SwitchUIGroup(cityFighter.UIButtonGroup.Map);
        
        updateEXPBar();
    }

    public void updateEXPBar(){
        UIProgressBar expBar = EXPBar.transform.GetComponent<UIProgressBar>();
        // Example: 150 exp against a requirement of 300 gives a bar value of 0.5. On the last row
        // the bar measures against that row.
        int row = Mathf.Clamp(Level + 1, 0, upgradeTable.Length - 1);
        expBar.value = (float)loot.instance.exp/upgradeTable[row].requiredExp;
        UILabel label = EXPBar.transform.FindChild ("Label").GetComponent<UILabel>();
        label.text = "EXP : "+ loot.instance.exp.ToString("N0") +" / " +upgradeTable[row].requiredExp.ToString("N0") ;

    }

    public void updateMoneyBar(){
        UILabel label = MoneyBar.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = (MapController.instance.goldGainInStage).ToString("N0");

    }

    [System.Serializable]
    public class  upgradeTableClass {
        public int requiredExp;
        public GameObject[] upgradeItemObj;
    }
}

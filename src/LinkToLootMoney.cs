using UnityEngine;

/// <summary>
/// Copies loot.instance.gold into this label every frame.
/// </summary>
public class LinkToLootMoney : MonoBehaviour {

    private UILabel label ;

    // Use this for initialization
    void Start () {
        label = GetComponent<UILabel>();
    }
    
    // Update is called once per frame
    void Update () {
        label.text = loot.instance.gold.ToString ();
    
    }
}

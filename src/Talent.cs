using UnityEngine;

public class Talent : MonoBehaviour {
	//menu info
	public string talentName;
	public string iconName;

	public int talentType;
	public int price;
	public bool isUnlock;
	public GameObject player;
	public string talentDesc;
	public GameObject[] preTalentObj;

	public UILabel uiLabel;
	// Use this for initialization
	protected void Start () {
	
	}
	
	// Update is called once per frame
	protected void Update () {
	}
	/// <summary>
	/// Subclasses apply their effect first, then call this to log the talent name.
	/// </summary>
	public virtual void activate(){

		Debug.Log(talentName + " was loaded");
	}
}

using UnityEngine;

public class StageButtonControl : MonoBehaviour {
	public int stageNo;

	// Use this for initialization
	void Start () {
		// Stages above stageProgress stay locked; the stage equal to progress is playable.
		if (CharacterData.instance.stageProgress < stageNo) {
			this.GetComponent<UIButton> ().isEnabled = false;
			transform.FindChild("lock").gameObject.SetActive(true);
			Debug.Log("stage2 lock");
		} 
		else {
			this.GetComponent<UIButton> ().isEnabled = true;
			transform.FindChild("lock").gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}

using UnityEngine;

/// <summary>
/// Not a Talent subclass and has no behaviour.
/// </summary>
public class TalentSkillModify : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

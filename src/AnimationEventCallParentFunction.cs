using UnityEngine;

public class AnimationEventCallParentFunction : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Public so it can be called by name as an animation event; it only logs.
    /// </summary>
    public void CallParentCastFunction() {
        Debug.Log("fuck off");
    }
}

using UnityEngine;

public class ContinueButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Continue() {
        // Loads the scene named "main", which must be in the build settings.
        Application.LoadLevel("main");
    }

}

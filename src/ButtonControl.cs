using UnityEngine;

/// <summary>
/// Holds a button number and an on flag; it has no behaviour of its own.
/// </summary>
public class ButtonControl : MonoBehaviour {
    public int buttonNo;
    public bool on;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

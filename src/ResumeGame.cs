/*
 * Unfreezes time and hides the resume panel.
 */
using UnityEngine;

public class ResumeGame : MonoBehaviour {
    public GameObject resumePanelObj;



    public void Resume(){
        Time.timeScale = 1;
        resumePanelObj.SetActive (false);
    }
}

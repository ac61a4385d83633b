/*
 * Pauses the game by setting Time.timeScale to zero and showing the resume panel.
 */
using UnityEngine;

public class GameSuspend : MonoBehaviour {

    public GameObject resumePanelObj;

    public void SuspendGame()
    {
        Time.timeScale = 0;
        resumePanelObj.SetActive(true);
    }
}

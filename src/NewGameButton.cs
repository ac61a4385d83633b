/*
 * Handles the new-game button. The continue button appears only when both save files exist. In
 * that case a new game first asks for confirmation through confirmPanel, and then StartNewGame
 * deletes the saves and loads main.
 */
using UnityEngine;
using System.IO;

public class NewGameButton : MonoBehaviour {

    private bool isSavaDataExist = false;
    public GameObject continueButton;
    public GameObject confirmPanel;

    void Start () {
        if (File.Exists (Application.persistentDataPath + "/CharacterDataSave.dat") && File.Exists (Application.persistentDataPath + "/save.dat")) {
            isSavaDataExist = true;
            continueButton.SetActive(true);
        }
    }

    /// <summary>
    /// With no saves to overwrite, the new game starts at once.
    /// </summary>
    public void clicked(){
        if(isSavaDataExist){
            showConfirmPanel(true);
        }else{
            StartNewGame();
        }
    }
    public void StartNewGame(){
        if (File.Exists (Application.persistentDataPath + "/CharacterDataSave.dat")) {
            File.Delete(Application.persistentDataPath + "/CharacterDataSave.dat");
        }
        if (File.Exists (Application.persistentDataPath + "/save.dat")) {
            File.Delete(Application.persistentDataPath + "/save.dat");
        }
        Application.LoadLevel("main");
    }

    public void showConfirmPanel(bool on){
        if(on){
            confirmPanel.SetActive(true);
        }else{
            confirmPanel.SetActive(false);
        }
    }


}

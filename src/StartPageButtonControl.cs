/*
 * Handles the new-game button. If both save files exist in persistentDataPath it shows the confirm
 * panel; otherwise it has MainController delete the save data directly.
 */
using UnityEngine;

public class StartPageButtonControl : MonoBehaviour {
	public GameObject confirmPanel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void StartNewGame(){
		if (System.IO.File.Exists (Application.persistentDataPath + "/CharacterDataSave.dat") && System.IO.File.Exists (Application.persistentDataPath + "/save.dat")) {
			showConfirmPanel();
		} 
		else {
			MainController.instance.deleteSaveData();
		}
	}
	public void showConfirmPanel (){
		confirmPanel.SetActive(true);
	}
}

/*
 * Keeps one music player per scene and switches its clip to the background music of the node at
 * MapController's PlayerLocation.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
    public static MusicPlayer instance;
	void Awake () {
		if (instance == null) {
			instance = this;
		}else if (instance != null){
			Destroy (gameObject);
		}		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void PlayBGMByMapNode(){
        GameObject mapNodeObj = MapController.instance.MapNodes [MapController.instance.PlayerLocation] as GameObject;
        MapNode thisMapNode =  mapNodeObj.transform.GetComponent<MapNode> ();
        AudioSource audio = GetComponent<AudioSource> ();
        // The clip is replaced and restarted only when it differs, so moving between nodes with
        // the same music keeps it playing without a restart.
        if (audio.clip != thisMapNode.BGM) {
            audio.clip = thisMapNode.BGM;
            audio.Play();
        }
    }
}

/*
 * Spawns a shell-ejection or a shot effect at its set point, one prefab instance per call.
 */
using UnityEngine;

public class ShotGunVisualEffect : MonoBehaviour {
	
	public GameObject shellVisualEffectPrefab;
	public Transform shellEjectLocatioin;

	public GameObject shotVisualEffectPrefab;
	public Transform shotLocatioin;



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShellEjectVisualEffect(){
		// An effect with no prefab or no spawn point is skipped instead of failing, so a gun can
		// leave either effect out.
		if (shellVisualEffectPrefab != null && shellEjectLocatioin != null) {
			Instantiate (shellVisualEffectPrefab, shellEjectLocatioin.position, shellEjectLocatioin.rotation);
		}
	}

	public void ShotVisualEffect(){
		if (shotVisualEffectPrefab != null && shotLocatioin != null) {
			Instantiate (shotVisualEffectPrefab, shotLocatioin.position, shotLocatioin.rotation);
		}
	}

}

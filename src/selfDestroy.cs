using UnityEngine;

public class selfDestroy : MonoBehaviour {

	float timer = 0;
	public float destroyTime = 1.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Time.deltaTime is scaled time, so with timeScale 0 the object is never removed.
		timer += Time.deltaTime;
		if (timer >= destroyTime) {
			Destroy(gameObject);
		}
	}
}

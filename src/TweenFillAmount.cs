/*
 * Runs a UISprite's fillAmount down from 1 to 0 over duration seconds of real time, measured with
 * realtimeSinceStartup so it keeps going when Time.timeScale is zero; play restarts the run.
 */
using UnityEngine;

public class TweenFillAmount : MonoBehaviour {
	public float from;
	public float to;
	public float duration;
	public bool isPlaying;
	float playTime;

	private UISprite tweenTargetSprite;
	private float lastFrameTime;
	// Use this for initialization
	void Start () {
		tweenTargetSprite = GetComponent<UISprite>();
		playTime = duration;
	}
	
	// Update is called once per frame
	void Update () {
		if(isPlaying){
			tweenTargetSprite.fillAmount = playTime / duration;
			// Checked before the subtraction, so one more frame runs after playTime crosses zero
			// and writes a fill of zero or below.
			isPlaying = playTime > 0;
			playTime -= Time.realtimeSinceStartup - lastFrameTime;
			lastFrameTime = Time.realtimeSinceStartup;
		}
	}
	public void play(){
		lastFrameTime = Time.realtimeSinceStartup;
		playTime = duration;
		isPlaying = true;
	}
}

/*
 * Pauses, resumes and swaps background layers; the three arrays are parallel, so index i in each
 * refers to the same layer.
 */
using UnityEngine;

public class BGImageManagerScript : MonoBehaviour {

	public MoreMountains.InfiniteRunnerEngine.Parallax[]	BackGroundParallax;
	public float[]											ParallaxSpeed;
	public SpriteRenderer[]									BGSprite;

	//Parallaxを止める
	public void StopBackGround(){
		for (int i = 0; i < BackGroundParallax.Length; i++) {
			BackGroundParallax[i].ParallaxSpeed = 0;
		}
	}

	//Parallaxを動かす
	public void StartBackGround(){
		for (int i = 0; i < BackGroundParallax.Length; i++) {
			// ParallaxSpeed needs at least as many entries as BackGroundParallax, or this loop
			// throws IndexOutOfRangeException.
			BackGroundParallax[i].ParallaxSpeed = ParallaxSpeed[i];
		}
	}

	//背景を差し替える
	public void SetBackGround(int no, Sprite sp){
		BGSprite [no].sprite = sp;
		BackGroundParallax [no].ResetData ();
	}
}

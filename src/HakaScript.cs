/*
 * Shows a number on a gravestone through its sprite font.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class HakaScript : MonoBehaviour {

	public SpriteFont		NumSpriteFont;

	//墓石に数字を表示する
	public void SetDeadNum(int num){
		NumSpriteFont.SetNum (num);
	}
}

/*
 * Removes an enemy ball after a delay, hiding its SpriteStudio parts first when AnimeFlg is set.
 * Its animation stops at any user-data key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Library_SpriteStudio;
using Library_SpriteStudio.Data;

public class TekiAtkOkTamaScript : MonoBehaviour
{
	public Script_SpriteStudio_Root SSRoot;

	public bool AnimeFlg;

	void Start () {
		SSRoot.FunctionUserData = new FunctionCallBackUserData( AnimeUserFunc );
	}

	public void DestroyObje(float tf){
		StartCoroutine(DestroyCoroutine(tf));
	}

	private IEnumerator DestroyCoroutine(float tf){
		if( AnimeFlg == true ){
			SSRoot.HideSetForce(-1, true, false);
		}
		// Destroy is called one frame after hiding, so the tf delay counts from that frame.
		yield return null;
		Destroy(this.gameObject, tf);
	}

	public void AnimeUserFunc(	
			Script_SpriteStudio_Root InstanceRoot,
			string PartsName,
			int PartsID,
			int AnimationNo,
			int FrameNoDecode,
			int FrameNoKeyData,
			AttributeUserData Data,
			bool FlagWayBack
		)
	{
		// The animation stops at any user-data key, whatever the key holds.
		InstanceRoot.AnimationStop();
	}

}

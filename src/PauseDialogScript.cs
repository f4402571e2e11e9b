/*
 * On tap, plays the confirm sound, calls RunGameManager's Pause, then destroys this dialog.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;


public class PauseDialogScript : MonoBehaviour {

	public void TapEvent(){
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (EN_SE_SYSTEM.SE_PIKO_OK, false);
		RunGameManager.Instance.Pause ();
		Destroy (gameObject);
	}
}

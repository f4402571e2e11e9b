/*
 * Passes NGUI press and release events on this object to the game manager.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class TouchGamenScript : MonoBehaviour {

	void OnPress( bool isDown ) {
		//NGUI使用なので、ゲーム管理に通知を送る
		RunGameManager.Instance.OnPressGamen(isDown);
	}
}

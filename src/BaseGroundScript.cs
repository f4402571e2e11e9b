/*
 * Shows the gun item by activating the animation object of the linked item.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class BaseGroundScript : MonoBehaviour {

	public GameObject GunItemObj;

	//銃アイテムを配置する
	public void SetGunItem(){
		GunItemObj.GetComponent<SetItemObjScript> ().AnimeObj.SetActive (true);
	}
}

/*
 * Creates the visual for an item at Start from the RunGameManager prefab that matches ItemKind,
 * and parents it at this object's local origin. SetAnimeObj shows or hides it. Any other ItemKind
 * leaves AnimeObj null, and then SetAnimeObj does nothing.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class SetItemObjScript : MonoBehaviour
{
	public EN_ITEM_KIND ItemKind;
	[HideInInspector]
	public GameObject AnimeObj;

	void Start () {
		AnimeObj = null;

		if( ItemKind == EN_ITEM_KIND.GUN ){
			AnimeObj = GameObject.Instantiate(RunGameManager.Instance.PreGunItemObj) as GameObject;
		}else if( ItemKind == EN_ITEM_KIND.COIN_BRONZE ){
			AnimeObj = GameObject.Instantiate(RunGameManager.Instance.PreCoinBronzeObj) as GameObject;
		}else if( ItemKind == EN_ITEM_KIND.COIN_SILVER ){
			AnimeObj = GameObject.Instantiate(RunGameManager.Instance.PreCoinSilverObj) as GameObject;
		}else if( ItemKind == EN_ITEM_KIND.COIN_GOLD ){
			AnimeObj = GameObject.Instantiate(RunGameManager.Instance.PreCoinGoldObj) as GameObject;
		}

		if( AnimeObj != null ){
			// Parenting and then zeroing localPosition makes the visual sit on and move with the
			// item.
			AnimeObj.transform.parent = this.gameObject.transform;
			AnimeObj.transform.localPosition = Vector3.zero;
		}
	}

	public void SetAnimeObj(bool tb){
		if( AnimeObj != null ){
			AnimeObj.SetActive(tb);
		}
	}
}

/*
 * Makes one random roll per call that shows or hides every item object of this pattern together.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class GroundPatternScript : MonoBehaviour {

	public GameObject[]		ItemObj;
	public float			OnRandom = 0.6f;
	
	public void SetItemRandom(){
		bool item=false;
		// A negative OnRandom always hides the items; with 0.6, a roll of 0.5 shows them.
		if (OnRandom >= 0) {
		 	if (Random.Range (0.0f, 1.0f) <= OnRandom) {
				item = true;
			}
		}
		for (int i=0; i<ItemObj.Length; i++) {
			ItemObj [i].SetActive (item);
			ItemObj [i].GetComponent<SetItemObjScript> ().SetAnimeObj (item);
		}
	}

}

/*
 * On start, leaves its object active with probability OnKakuritu and otherwise deactivates it.
 */
using UnityEngine;

public class ItemRandomScript : MonoBehaviour {

	public float	OnKakuritu = 0.6f;

	void Start () {
		if (Random.Range (0.0f, 1.0f) < OnKakuritu) {
			gameObject.SetActive (true);
		} else {
			gameObject.SetActive (false);
		}
	}
	

}

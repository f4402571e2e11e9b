/*
 * Holds a block still until it first lands. Each frame until then, a 1.2-unit linecast down its
 * local up axis checks MaskLayer. On the first hit it enables MovingObject and stops checking for
 * good.
 */
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class TekiBlockScript : MonoBehaviour
{
	private bool FirestGroundFlg;

	public LayerMask MaskLayer;

	void Start () {
		FirestGroundFlg = false;
	}

	void Update () {
		if ( FirestGroundFlg == false ) {
			bool isGround = Physics2D.Linecast(
                    	(Vector2)this.transform.position,
                    	this.transform.position - this.transform.up * 1.2f,
                    	MaskLayer);

			if (isGround ) {
				this.GetComponent<MovingObject>().enabled = true;
				FirestGroundFlg = true;
			}
		}
	}
}

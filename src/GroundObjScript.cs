/*
 * Holds a ground piece's kind and swaps its sprite through the renderer cached in Awake.
 */
using UnityEngine;

public class GroundObjScript : MonoBehaviour {

	public EN_GROUND_KIND GroundKind;

	[HideInInspector]
	private SpriteRenderer SpRenderer;

	void Awake(){
		SpRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	public void SetSprite(Sprite sp){
		SpRenderer.sprite = sp;
	}
}

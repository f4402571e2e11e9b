/*
 * Sets this object's sprite to the one named "sihouette_girl_grave_" plus idx from the sheet
 * loaded out of Resources.
 */
using UnityEngine;

public class SpriteChar : MonoBehaviour {

  public void SetChar(int idx) {
  	string target = "sihouette_girl_grave_" + idx;
    SpriteRenderer spriteRenderer= GetComponent<SpriteRenderer>();
    Sprite[] sprites = Resources.LoadAll<Sprite>("sihouette_girl_grave"); //ファイル名をかく。
    // If no sprite has that name (for example when idx is -1), Find returns null and the renderer
    // ends up with no sprite.
    Sprite findSprite = System.Array.Find<Sprite>(sprites, sprite => sprite.name.Equals(target));
    spriteRenderer.sprite = findSprite;
  }
}

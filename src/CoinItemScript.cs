/*
 * Marks a coin object with its kind, set as a public field.
 */
using UnityEngine;

public class CoinItemScript : MonoBehaviour {

	public EN_COIN_KIND CoinKind;
}

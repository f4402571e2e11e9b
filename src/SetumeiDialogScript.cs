/*
 * Closes the dialog it sits on, playing a confirm sound first.
 */
using UnityEngine;

public class SetumeiDialogScript : MonoBehaviour {

	public void BackButton()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK);

		Destroy(gameObject);
	}
}

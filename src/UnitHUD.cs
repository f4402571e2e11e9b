using UnityEngine;

/// <summary>
/// An enemy's HP bar. It sits above its target at the height SetHpBarPosition gives.
/// </summary>
public class UnitHUD : MonoBehaviour {

	[HideInInspector]
	public Transform target;
	public Transform HpGageObj;		//HPの残りに合わせて横に縮むゲージ

	private float HpBarYPos;

	public void SetHpBarPosition(float y) {
		HpBarYPos = y;
	}

	public void SetHpBar(float val) {
		HpGageObj.localScale = new Vector3(Mathf.Clamp01(val), 1f, 1f);
	}

	public void HpBarOnOff(bool tb) {
		gameObject.SetActive(tb);
	}

	void LateUpdate() {
		if (target != null) {
			transform.position = target.position + new Vector3(0f, HpBarYPos, 0f);
		}
	}
}

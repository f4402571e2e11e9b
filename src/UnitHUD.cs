using UnityEngine;

/// <summary>
/// An enemy's HP bar.
/// </summary>
public class UnitHUD : MonoBehaviour {
	[HideInInspector]
	public Transform target;

	public void SetHpBarPosition(float y) { throw new System.NotImplementedException("The run: MainScene"); }
	public void SetHpBar(float val) { throw new System.NotImplementedException("The run: MainScene"); }
	public void HpBarOnOff(bool tb) { throw new System.NotImplementedException("The run: MainScene"); }
}

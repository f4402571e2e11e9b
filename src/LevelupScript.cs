/*
 * Plays a short level-up label effect. The label is reset to the local origin at zero alpha and
 * rises 50 units over 0.5 seconds. It fades in over 0.1 seconds and fades out again from 0.4
 * seconds, and then the object deactivates itself. iTween drives all three tweens on this object
 * and calls ValueChange, ValueChangeEnd and PosEnd back by name, so those method names must stay
 * as they are.
 */
using UnityEngine;

/// <summary>
/// パワーアップした時に出る、Level UPの文字のクラス
/// </summary>
public class LevelupScript : MonoBehaviour {
	UILabel		LabelSc;		//文字の表示に使うラベル
	
	/// <summary>
	/// Levelupを表示する
	/// </summary>
	public void DrawPowerUpObj()
	{
		// The object must be active before StartCoroutine, because Unity cannot start a coroutine
		// on an inactive GameObject.
		gameObject.SetActive(true);
		
		StartCoroutine(this.DrawPowerupStartCo());
	}
	
	/// <summary>
	/// LevelUpの挙動
	/// </summary>
	System.Collections.IEnumerator DrawPowerupStartCo()
	{
		LabelSc = GetComponent<UILabel>();
		
		// Cancels tweens left over from a previous call, so a quick second purchase restarts the
		// effect instead of stacking movements.
		iTween.Stop(this.gameObject);

		//一旦初期化・・・・
		gameObject.transform.localPosition = Vector3.zero;
		Color tc = LabelSc.color;
		tc.a = 0.0f;
		LabelSc.color = tc;
		yield return null;

		//上昇してくる
		iTween.MoveTo(this.gameObject, iTween.Hash("y",50.0f,
												"time",0.5f,
												"oncomplete","PosEnd",
												"easeType",iTween.EaseType.linear,
												"islocal",true));
												
		//一旦表示
		iTween.ValueTo(this.gameObject, iTween.Hash("from",0.0f,
													"to",1.0f,
													"time",0.1f,
													"onupdate","ValueChange"));
		//あとで消す
		iTween.ValueTo(this.gameObject, iTween.Hash("from",1.0f,
													"to",0.0f,
													"time",0.1f,
													"onupdate","ValueChangeEnd",
													"delay",0.4f));
	}

	/// <summary>
	/// ラベルの表示スプライトの透過度を変更する。
	/// iTween用コールバック
	/// </summary>
	/// <param name="val">透過度</param>
	void ValueChange(float val)
	{
		Color tc = LabelSc.color;
		tc.a = val;
		LabelSc.color = tc;
	}

	/// <summary>
	/// ラベルの表示スプライトの透過度を変更する。終了時
	/// iTween用コールバック
	/// </summary>
	/// <param name="val">透過度</param>
	void ValueChangeEnd(float val)
	{
		//画像を消すよ。
		Color tc = LabelSc.color;
		tc.a = val;
		LabelSc.color = tc;
	}
	
	/// <summary>
	/// イージング終了時
	/// </summary>
	void PosEnd ()
	{
		// Runs when the 0.5-second rise ends, the same moment the fade-out (0.4 s delay plus 0.1
		// s) reaches zero, so hiding the object here cuts nothing visible short.
		iTween.Stop(this.gameObject);

		gameObject.SetActive(false);
	}
}

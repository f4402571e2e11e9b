/*
 * Shows a floating not-enough-points marker made of a label and a point sprite. It stops running
 * tweens, resets to the local origin at zero alpha and rises 60 units over 0.5 seconds. Both parts
 * fade in over 0.1 seconds and out again from 0.4 seconds. iTween calls ValueChange,
 * ValueChangeEnd and PosEnd back by name, and PosEnd deactivates the object when the rise
 * completes.
 */
using UnityEngine;

/// <summary>
/// ポイントが足りなかった時に出る、ポイントフロートクラス。
/// </summary>
public class PointFusokuScript : MonoBehaviour {
	public	UILabel		LabelSc;				//文字の表示に使うラベル
	public	UISprite	SpriteSc;				//ポイントの画像表示に使うスプラスト
	
	/// <summary>
	/// ポイントフロートを表示する
	/// </summary>
	public void DrawPointFusokuObj()
	{
		// Stopping first lets a repeated call restart the effect from the beginning instead of
		// adding a second rise on top of the first.
		iTween.Stop(this.gameObject);

		gameObject.SetActive(true);
		
		//一旦初期化・・・・
		gameObject.transform.localPosition = Vector3.zero;
		
		Color tcolo1 = LabelSc.color;
		tcolo1.a = 0.0f;
		LabelSc.color = tcolo1;
		
		Color tcolo2 = SpriteSc.color;
		tcolo2.a = 0.0f;
		SpriteSc.color = tcolo2;

		//上昇してくる
		iTween.MoveTo(this.gameObject, iTween.Hash("y",60.0f,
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
	/// ラベルとスプライトの表示スプライトの透過度を変更する。
	/// iTween用コールバック
	/// </summary>
	/// <param name="val">透過度</param>
	void ValueChange(float val)
	{
		// The label and the sprite always get the same alpha, so they fade as one unit.
		Color tcolo1 = LabelSc.color;
		tcolo1.a = val;
		LabelSc.color = tcolo1;

		Color tcolo2 = SpriteSc.color;
		tcolo2.a = val;
		SpriteSc.color = tcolo2;
	}

	/// <summary>
	/// ラベルとスプライトの表示スプライトの透過度を変更する。終了時
	/// iTween用コールバック
	/// </summary>
	/// <param name="val">透過度</param>
	void ValueChangeEnd(float val)
	{
		Color tcolo1 = LabelSc.color;
		tcolo1.a = val;
		LabelSc.color = tcolo1;

		Color tcolo2 = SpriteSc.color;
		tcolo2.a = val;
		SpriteSc.color = tcolo2;

	}
	
	/// <summary>
	/// イージング終了時
	/// </summary>
	void PosEnd ()
	{
		// The rise ends at 0.5 s, the same moment the fade-out (0.4 s delay plus 0.1 s) reaches
		// zero, so the object is hidden once it is already invisible.
		iTween.Stop(this.gameObject);

		gameObject.SetActive(false);
	}
}

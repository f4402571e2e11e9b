using UnityEngine;

/// <summary>
/// ポップアップ汎用クラス
/// </summary>
public class PopupScript : MonoBehaviour {
	public	UILabel		SetumeiLabel;
	public	UILabel		SetumeiLabel2;
	public	UILabel		PointLabel;

	System.Action<int> ParentCallBack;

	/// <summary>
	/// ポイントの文字列を設定します
	/// </summary>
	/// <param name="ts">セットする文字列</param>
	public void SetPointLabel(string ts){
		this.PointLabel.text = ts;
	}
	/// <summary>
	/// 説明を設定する
	/// </summary>
	/// <param name="ts">セットする文字列</param>
	public void SetSetumei(string ts){
		this.SetumeiLabel.text = ts;
	}
	/// <summary>
	/// 説明2を設定する
	/// </summary>
	/// <param name="ts">セットする文字列</param>
	public void SetSetumei2(string ts){
		this.SetumeiLabel2.text = ts;
	}

	/// <summary>
	/// ボタンを押した時のコールバック
	/// </summary>
	public void SetButtonCallBack(System.Action<int> callBack){
		// Must be set before any button is pressed, because Button0-2 call ParentCallBack without
		// a null check.
		ParentCallBack = callBack;
	}

	/// <summary>
	/// Button0
	/// </summary>
	public void Button0()
	{
		//ボタンを押したよという事をコールバックで教える
		ParentCallBack(0);

		//自身を殺す
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Button1
	/// </summary>
	public void Button1()
	{
		//ボタンを押したよという事をコールバックで教える
		ParentCallBack(1);

		//自身を殺す
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Button2
	/// </summary>
	public void Button2()
	{
		//ボタンを押したよという事をコールバックで教える
		ParentCallBack(2);

		//自身を殺す
		Destroy(this.gameObject);
	}
	
}

/*
 * Controls the widgets of one power-up row. PowerUpScript calls SetLv, SetPoint, SetEnable and
 * SetOsusume on every redraw. SetLv with "Max" swaps the level number for the max label and hides
 * the price sprite and arrow. SetEnable dims every widget to 0.3 alpha when the row cannot be
 * bought, and LevelupSc holds the effect played after a purchase.
 */
using UnityEngine;

/// <summary>
/// パワーアップ画面の行のスクリプト
/// </summary>
public class PowerUpViewScript : MonoBehaviour {
	public	UILabel		LvLabel;
	public	UILabel		LvNumLabel;			//今のレベル
	
	public	UISprite	PointSprite;
	public	UILabel		PointNumLabel;
	
	public	UISprite	RightSprite;

	public	UISprite	KindIconSprite;
	
	public	UILabel		SetumeiLabel;
	
	public	GameObject	OsusumeObj;
	
	public	LevelupScript		LevelupSc;
	public	PointFusokuScript	PointFusokuSc;
	
	public	UILabel		LvMaxLabel;
	
	/// <summary>
	/// おすすめの表示をセットする。
	/// </summary>
	/// <param name="tb">
	/// 表示するかしないか
	/// </param>
	public void SetOsusume(bool tb)
	{
		// The marker is changed only when it is assigned and the device language is Japanese;
		// otherwise it keeps whatever active state it already has.
		if(this.OsusumeObj != null
		 && Application.systemLanguage == SystemLanguage.Japanese)
		{
			this.OsusumeObj.SetActive(tb);
		}
	}
	
	
	/// <summary>
	/// ラベルをセットする。
	/// </summary>
	/// <param name="ts">
	/// セットする文字列
	/// </param>
	public void SetLv(string ts)
	{
		// The non-Max branch hides only LvMaxLabel and does not reactivate the widgets that this
		// branch hides.
		if(ts.Equals("Max")){
			this.LvMaxLabel.gameObject.SetActive(true);
			this.LvNumLabel.gameObject.SetActive(false);
			
			this.PointSprite.gameObject.SetActive(false);
			this.RightSprite.gameObject.SetActive(false);
			
		}else{
			this.LvMaxLabel.gameObject.SetActive(false);
			
			this.LvNumLabel.text = ts;
		}
	}
	
	/// <summary>
	/// ポイントをセットする
	/// </summary>
	/// <param name="ts">
	/// セットする文字列
	/// </param>
	public void SetPoint(string ts)
	{
		// An empty string hides the price label; PowerUpScript passes one for maxed rows.
		if(string.IsNullOrEmpty(ts)){
			this.PointNumLabel.gameObject.SetActive(false);
			
		}else{
			this.PointNumLabel.gameObject.SetActive(true);
			
			this.PointNumLabel.text = ts;
		}
	}
	/// <summary>
	/// ラベルの色をセットする。
	/// 押せない時は薄くなる
	/// </summary>
	/// <param name="tb">
	/// おせるかどうか
	/// </param>
	public void SetEnable(bool tb)
	{
		Color tcolo1;
		Color tcolo2;

		if(tb){
			tcolo1 = Color.black;
			tcolo2 = Color.white;
		}else{
			// Same hues at 0.3 alpha, so disabled rows look faded rather than recoloured.
			tcolo1 = new Color(0,0,0,0.3f);
			tcolo2 = new Color(1,1,1,0.3f);
		}
		
		this.LvLabel.color = tcolo1;
		this.LvNumLabel.color = tcolo1;
		
		// The point sprite is tinted white, or faded white, so its own colours show, while the
		// text and icons use black.
		this.PointSprite.color = tcolo2;
		this.PointNumLabel.color = tcolo1;

		this.RightSprite.color = tcolo1;
		
		this.KindIconSprite.color = tcolo1;
		
		this.SetumeiLabel.color = tcolo1;
		
		this.LvMaxLabel.color = tcolo1;
		
	}
}

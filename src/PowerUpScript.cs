/*
 * Drives the power-up store screen, which has six upgrade rows in PowerViewSc. Each row shows the
 * next level and its price from the ExPlayerStatusData table, and is greyed out when it cannot be
 * afforded or is maxed. A buy button checks the price against the player's points, subtracts it
 * through AddPoint, raises the matching level in GameData and saves. It then plays the row's
 * level-up effect and redraws every row. Closing tells ResultManagerScript whether anything was
 * bought and destroys the screen. Prices use the current level as the table row, and a price of -1
 * marks the maximum level.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {

	public	UILabel		PointNumLabel;		//今のポイント数
	
	/// <summary>
	/// Needs a row for each EN_POWERUP_KIND value, in the enum's order, because rows are picked by
	/// casting the enum to int.
	/// </summary>
	public	PowerUpViewScript[]		PowerViewSc;
	
	PlayerDataManagerScript PDataMSc;
	ResultManagerScript ResultMSc;

	
	/// <summary>
	/// Starts false each time the screen opens and becomes true after any purchase; StoreClose
	/// receives this value.
	/// </summary>
	bool		PowerUpFlg;			//ポイントを使ったかどうかフラグ
	
    void Start(){
		PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
		// Found by object name, so the scene must contain an object called ResultManager that has
		// this component when the store opens.
		ResultMSc = GameObject.Find("ResultManager").GetComponent<ResultManagerScript>();
		
		PowerUpFlg = false;
		
		SetPowerUpLabelsAll();
	}
	
	/// <summary>
	/// Differs from BackButton only in that it does not show the custom banner ad before closing.
	/// </summary>
	public void BackFunc(){
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		
		ResultMSc.StoreClose(PowerUpFlg);

		Destroy(this.gameObject);
	}
	
	public void BackButton()
	{
		//ここで改めてバナー広告を出す
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK,false);
		
		SingletonMonoBehaviour<AdManager>.Instance.ShowCustomBanner();

		ResultMSc.StoreClose(PowerUpFlg);

		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// すべてのパワーアップのラベルを設定する
	/// </summary>
	public void SetPowerUpLabelsAll()
	{
		this.SetPowerUpLabels(EN_POWERUP_KIND.GUN_DAMAGE);
		this.SetPowerUpLabels(EN_POWERUP_KIND.GUN_INTERVAL);
		this.SetPowerUpLabels(EN_POWERUP_KIND.GUN_TIME);
		this.SetPowerUpLabels(EN_POWERUP_KIND.HP);
		this.SetPowerUpLabels(EN_POWERUP_KIND.JUMP);
		this.SetPowerUpLabels(EN_POWERUP_KIND.LUCK);

		this.SetPointNumLabel();
	}
	/// <summary>
	/// パワーアップの各ラベルを設定する
	/// </summary>
	/// <param name="pkind">パワーアップの種類</param>
	public void SetPowerUpLabels(EN_POWERUP_KIND pkind)
	{
		// The enum value is the row's index into PowerViewSc, here and in the buy buttons below.
		int IndexNo = (int)pkind;
		long BPoint = 0;
		int	BLvNo = 0;

		if(pkind == EN_POWERUP_KIND.GUN_DAMAGE){
			BLvNo = PDataMSc.GameData.GunDamageLv;
			// The stored level is the table row, so row 0 prices the first upgrade; the table
			// needs a row for every level the player can reach, including the maxed one that
			// carries -1.
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunDamagePoint;
			
			// The recommendation marker is updated only for damage (below level 10), HP and jump
			// (below level 2); the interval, time and luck rows never change it here.
			if(BLvNo < 10){
				// The marker is shown only when the row is affordable and not maxed: a price of
				// 500 with 800 points shows it, while a price of 500 with 300 points, or a price
				// of -1, hides it.
				if(BPoint > PDataMSc.GameData.Point || BPoint == -1){
					PowerViewSc[IndexNo].SetOsusume(false);
				}else{
					PowerViewSc[IndexNo].SetOsusume(true);
				}
			}else{
				PowerViewSc[IndexNo].SetOsusume(false);
			}
		}else if(pkind == EN_POWERUP_KIND.GUN_INTERVAL){
			BLvNo = PDataMSc.GameData.GunKankakuLv;
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunKankakuPoint;
		}else if(pkind == EN_POWERUP_KIND.GUN_TIME){
			BLvNo = PDataMSc.GameData.GunKoukaTimeLv;
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunTimePoint;
		}else if(pkind == EN_POWERUP_KIND.HP){
			BLvNo = PDataMSc.GameData.HpLv;
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].HpNumPoint;
			
			if(BLvNo < 2){
				if(BPoint > PDataMSc.GameData.Point || BPoint == -1){
					PowerViewSc[IndexNo].SetOsusume(false);
				}else{
					PowerViewSc[IndexNo].SetOsusume(true);
				}
			}else{
				PowerViewSc[IndexNo].SetOsusume(false);
			}
		}else if(pkind == EN_POWERUP_KIND.JUMP){

			BLvNo = PDataMSc.GameData.JumpLv;
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].JumpNumPoint;
			
			if(BLvNo < 2){
				if(BPoint > PDataMSc.GameData.Point || BPoint == -1){
					PowerViewSc[IndexNo].SetOsusume(false);
				}else{
					PowerViewSc[IndexNo].SetOsusume(true);
				}
			}else{
				PowerViewSc[IndexNo].SetOsusume(false);
			}
		}else if(pkind == EN_POWERUP_KIND.LUCK){
			BLvNo = PDataMSc.GameData.LuckLv;
			BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].LuckPoint;
		}
		
		//ラベル設定
		if(BPoint == -1){
			PowerViewSc[IndexNo].SetLv("Max");
			PowerViewSc[IndexNo].SetPoint("");
		}else{
			// Stored levels start at 0, so the label shows BLvNo + 1; a stored 0 displays 1.
			PowerViewSc[IndexNo].SetLv( "" + (BLvNo + 1) );
			// #,##0 groups thousands with the current culture's separator, so 12500 becomes
			// 12,500.
			PowerViewSc[IndexNo].SetPoint(string.Format("{0:#,##0}",BPoint) );
		}

		//このパワーを足せるかどうか
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1){
			PowerViewSc[IndexNo].SetEnable(false);
		}else{
			PowerViewSc[IndexNo].SetEnable(true);
		}
	}

	/// <summary>
	/// 主人公の銃ダメージをパワーアップする
	/// </summary>
	public void GunDamagePowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.GunDamageLv;
		// Only this handler reads the price as decimal; the other handlers keep it as long and
		// convert it when calling AddPoint.
		decimal BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunDamagePoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		// A negative amount goes through AddPoint's lower clamp; the check above already ensures
		// that Point covers the price.
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.GunDamageLv ++;
		
		// Saved right after each purchase, so the spent points and the new level persist even if
		// no later save happens.
		PDataMSc.SaveData();

		// The row is picked by enum value, the same index SetPowerUpLabels uses.
		PowerViewSc[(int)EN_POWERUP_KIND.GUN_DAMAGE].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		// Every row is redrawn, not just this one, because the lower point total can make other
		// rows unaffordable.
		this.SetPowerUpLabelsAll();
	}
	
	/// <summary>
	/// 主人公の銃の連射速度をパワーアップする
	/// </summary>
	public void GunKankakuPowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.GunKankakuLv;
		long BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunKankakuPoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.GunKankakuLv ++;
		
		PDataMSc.SaveData();

		PowerViewSc[(int)EN_POWERUP_KIND.GUN_INTERVAL].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		this.SetPowerUpLabelsAll();		
	}

	/// <summary>
	/// 主人公の銃の効果時間を増やす
	/// </summary>
	public void GunTimePowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.GunKoukaTimeLv;
		long BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].GunTimePoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.GunKoukaTimeLv ++;
		
		PDataMSc.SaveData();

		PowerViewSc[(int)EN_POWERUP_KIND.GUN_TIME].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		this.SetPowerUpLabelsAll();
	}

	/// <summary>
	/// 主人公のHPをパワーアップする
	/// </summary>
	public void HpPowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.HpLv;
		long BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].HpNumPoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.HpLv ++;
		
		PDataMSc.SaveData();

		PowerViewSc[(int)EN_POWERUP_KIND.HP].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		this.SetPowerUpLabelsAll();
	}
	
	/// <summary>
	/// 主人公のジャンプをパワーアップする
	/// </summary>
	public void JumpPowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.JumpLv;
		long BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].JumpNumPoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.JumpLv ++;
		
		PDataMSc.SaveData();

		PowerViewSc[(int)EN_POWERUP_KIND.JUMP].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		this.SetPowerUpLabelsAll();
	}

	/// <summary>
	/// 運をパワーアップする
	/// </summary>
	public void LuckPowerUpButton()
	{
		int BLvNo = PDataMSc.GameData.LuckLv;
		long BPoint = PDataMSc.ExPlayerStatusData.param[BLvNo].LuckPoint;
		//ポイントが足りないときは何もしない
		if(BPoint > PDataMSc.GameData.Point || BPoint == -1 )
		{
			return;
		}
		
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_POWERUP,false);
		
		PDataMSc.AddPoint(-BPoint);
		PDataMSc.GameData.LuckLv ++;
		
		PDataMSc.SaveData();

		PowerViewSc[(int)EN_POWERUP_KIND.LUCK].LevelupSc.DrawPowerUpObj();
		
		PowerUpFlg = true;
		this.SetPowerUpLabelsAll();
	}

	/// <summary>
	/// 所持ポイントのラベルを設定する
	/// </summary>
	public void SetPointNumLabel()
	{
		// Point is decimal, so the same pattern also formats totals beyond the range of ulong; for
		// example, 1234567 shows as 1,234,567.
		this.PointNumLabel.text = string.Format("{0:#,##0}",PDataMSc.GameData.Point);
	}
}

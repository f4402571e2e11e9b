/*
 * Chooses the player's SpriteStudio animation by comparing the flags given to UpdateAnimeData with
 * those from the previous call, so a new animation starts only when a value changes. While
 * invincible, jump events are only recorded in back_anime and not played. When invincibility ends
 * or the gun flag flips, the recorded animation is resumed. Every animation name gets "_Atk" added
 * while the player's gun time is positive. A numeric user-data key of 1 in an animation switches
 * back to running.
 */
using UnityEngine;
using Library_SpriteStudio;
using Library_SpriteStudio.Data;
using MoreMountains.InfiniteRunnerEngine;

public class SSAnimeControllerScript : MonoBehaviour
{
	public Script_SpriteStudio_Root SSRoot;

	private bool old_jump;
	private bool old_ground;
	private float old_vspeed;
	private bool old_muteki;
	private bool old_gun;
	private bool old_die;
	private string back_anime;

	void Start()
	{
		// Registers AnimeUserFunc so that user data keyed in the animation reaches this script.
		SSRoot.FunctionUserData = new Library_SpriteStudio.FunctionCallBackUserData(AnimeUserFunc);

		var number = SSRoot.IndexGetAnimation("anime_Run");
		// Looping animations such as Run and JumpRunFall pass 0 as the second argument, while Die,
		// Hit, JumpRunStart and JumpRunEnd pass 1.
		SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
		back_anime = "anime_Run";
	}

	public void AnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, AttributeUserData Data, bool FlagWayBack)
	{
		if (Data.IsNumber == true) {
			// A key value of 1 returns to the run loop, in its gun form if the gun is active;
			// other values are ignored.
			if (Data.Number == 1) {
				string ts = "anime_Run";
				GetGunAnimeName(ref ts);
				var number = SSRoot.IndexGetAnimation(ts);
				SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
				back_anime = "anime_Run";
			}
		}
	}

	/// <summary>
	/// Appends rather than replaces: "anime_JumpRunFall" becomes "anime_JumpRunFall_Atk" while
	/// UseGunTime is above 0.
	/// </summary>
	private void GetGunAnimeName(ref string ts) {
		if (RunGameManager.Instance.PlayerData.UseGunTime > 0.0f) {
			ts += "_Atk";
		}
	}

	public void UpdateAnimeData(bool jump, bool ground, float vspeed, bool muteki, bool gun, bool die) {

		int number = 0;
		if (die == true) {
			// The old_die guard plays the death animation once; later calls with die still true
			// change nothing but the stored values.
			if (!old_die) {
				number = SSRoot.IndexGetAnimation("anime_Die");
				SSRoot.AnimationPlay(number, 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			}
		//無敵時アニメ__________________________________
		}else if (muteki == true && !old_muteki) {
			number = SSRoot.IndexGetAnimation("anime_Hit");
			SSRoot.AnimationPlay(number, 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			// Clearing back_anime means that, if no jump event is recorded during invincibility,
			// the run animation resumes afterward.
			back_anime = string.Empty;
		}else if(old_muteki == true && muteki == false || old_gun != gun){
			if( back_anime.Equals(string.Empty) == true || back_anime.Equals("anime_Run") == true ){
				string ts = "anime_Run";
				GetGunAnimeName(ref ts);
				number = SSRoot.IndexGetAnimation(ts);
				SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			}else if( back_anime.Equals("anime_JumpRunFall") == true){
				// The fall animation resumes only if the downward turn happens on this very call;
				// otherwise the run animation is played.
				if( vspeed < 0.0f && old_vspeed >= 0.0f && ground == false){
					string ts = back_anime;
					GetGunAnimeName(ref ts);
					number = SSRoot.IndexGetAnimation(ts);
					SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
				}else{
					string ts = "anime_Run";
					GetGunAnimeName(ref ts);
					number = SSRoot.IndexGetAnimation(ts);
					SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
				}
			}else{
				// Covers JumpRunStart and JumpRunEnd recorded during invincibility, which are
				// played again once.
				string ts = back_anime;
				GetGunAnimeName(ref ts);
				number = SSRoot.IndexGetAnimation(ts);
				SSRoot.AnimationPlay(number, 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			}
		}else if (muteki == true && old_muteki == true) {
			if( jump == true && old_jump == false){
				back_anime = "anime_JumpRunStart";
			}else if( vspeed < 0.0f && old_vspeed >= 0.0f && ground == false ){
				back_anime = "anime_JumpRunFall";
			}else if( old_ground == false && ground == true){
				back_anime = "anime_JumpRunEnd";
			}
		//________________こっから無敵じゃない時__________
		}else if( jump == true && old_jump == false){
			string ts = "anime_JumpRunStart";
			GetGunAnimeName(ref ts);
			number = SSRoot.IndexGetAnimation(ts);
			SSRoot.AnimationPlay(number, 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			back_anime = "anime_JumpRunStart";
		}else if( vspeed < 0.0f && old_vspeed >= 0.0f && ground == false ){
			string ts = "anime_JumpRunFall";
			GetGunAnimeName(ref ts);
			number = SSRoot.IndexGetAnimation(ts);
			SSRoot.AnimationPlay(number, 0, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			back_anime = "anime_JumpRunFall";
		}else if( old_ground == false && ground == true){
			string ts = "anime_JumpRunEnd";
			GetGunAnimeName(ref ts);
			number = SSRoot.IndexGetAnimation(ts);
			SSRoot.AnimationPlay(number, 1, -1, 0.0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
			back_anime = "anime_JumpRunEnd";
		}
		//_______________________________

		old_jump = jump;
		// The stored values must be updated after every branch, so the next call compares against
		// this call's values.
		old_ground = ground;
		old_vspeed = vspeed;
		old_muteki = muteki;
		old_gun = gun;
		old_die = die;
	}

}

/*
 * Runs one play session of a runner game and exposes itself through Instance. Start loads player
 * stats and the starting loop and stage from saved progress, shows the fade overlay and sets
 * BEFORE_RUN; once Status becomes GROUND_OK, Update spawns the characters, starts the score
 * coroutine and the first wave. During RUN, Update drives the timed gun, NextStage fades out,
 * clears the pool and advances the stage numbers, and hits go through KillCharacter to lose HP or
 * end the game. Status is the shared gate: CheckHaikeiMove lets MovingObject and Parallax move
 * only in RUN and the stage-change states, and score and hits count only in RUN. Game over saves
 * progress and loads the result scene asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;

// You can use this class to store useful methods for your game
// let other objects reference it for easy data sharing

namespace MoreMountains.InfiniteRunnerEngine
{	
    public class RunGameManager : MonoBehaviour
    {
        [HeaderAttribute("Prefabs")]
        public GameObject StartingPosition;
		public GameObject RestartPosition;
        public List<PlayableCharacter>		PlayableCharacters;
        public GameObject AnimeParentObj;

		/// The current time scale of the game
		public float TimeScale;
		/// The time scale before the game was paused
		protected float _savedTimeScale;
		/// The coroutine in charge of incrementing the score
		protected IEnumerator _scoreCoroutine;
		/// The status the game was in before we last paused it;
		protected EN_GAME_STATUS _statusBeforePause;

        public ST_PlayerData PlayerData;
        public GameObject KuraiImage;
        public GameObject[] HpViewObjs;

        [HideInInspector] public int StageNo;
        [HideInInspector] public int LoopStageNo;
        [HideInInspector] public int ShuukaiNum;

        public MultipleObjectPooler     MultiPooler;
        public BGImageManagerScript BGImageMSc;
        private GameManagerScript GManagerSc;
        [HideInInspector] public PlayerDataManagerScript PDataMSc;
        public GameObject FadeOutBack;
        /// <summary>
        /// Set to 1 by WhiteStart and 0 by NotWhiteStart; GameStartFadeOutEnd returns it to -1.
        /// </summary>
        private int WhiteGamenStatus;    // １以上で加算　１で白くする、-1で何もなし、0で白から戻す
        [HideInInspector] public StageControllerScript StageCtlSc;
        public GameObject   BaseGroundObj;
        public UILabel      ScoreLabel;
        private AdManager                AdMSc;
        public GameObject PreGunItemObj;
        public GameObject PreCoinBronzeObj;
        public GameObject PreCoinSilverObj;
        public GameObject PreCoinGoldObj;
        public GameObject PreBossEndParticleObj;
        public GameObject PreTekiEndParticleObj;
        private GameObject Teki_Go;
        private Vector2 Hit_Pos;

        public GameObject PreKireruParticle;
        public GameObject PrePauseObj;
        public GameObject NGUICameraObj;
        public Camera[] ViewCamera;

        public GameObject HakaObj;
        public GameObject HeartObj;
        public GameObject WarrningObj;
        public Script_SpriteStudio_Root WarrningSSRoot;
        public GameObject StageClearObj;
        public Script_SpriteStudio_Root StageClearSSRoot;

        public GameObject[] StartReadParticles;

        protected static RunGameManager _instance;

        /// <summary>
        /// Recomputed in Start and at each stage change; IncrementScore adds a tenth of it every
        /// 0.1 s, and integer division drops the remainder: 25 per second adds 2 per tick, so 20
        /// per second.
        /// </summary>
        private ulong PointsPerSecond = 10;


        /// <summary>
        /// Set from PlayerData.HpCt at start; ChangeHp caps it at HpCt, and HpDraw shows one HP
        /// object per point.
        /// </summary>
        public int CurrentHp { get; protected set; }
		/// A list of the characters available in this game
		public List<PlayableCharacter> CurrentPlayableCharacters { get; set; }

        /// The current game points
        public ulong NowPoints { get; protected set; }

        /// The current status of the game
        public EN_GAME_STATUS Status { get; protected set; }


        /// Singleton pattern
        public static RunGameManager Instance
        {
            // Returns the component assigned in the most recent Awake; null until an Awake has
            // run.
            get
            {
                return _instance;
            }
        }

        /// On awake, we initialize our instance. Make sure to call base.Awake() in override if you need awake.
        public void Awake()
        {
            // Requires an active object named StageController in the scene.
            _instance = this;
            StageCtlSc = GameObject.Find("StageController").GetComponent<StageControllerScript>();
        }

        

		/// On Start(), we initialize our level
		protected virtual void Start()
        {
           Application.targetFrameRate = 30;     // FPS30, 60だとデバイスによって重すぎる

            StageClearObj.SetActive(false);
            WarrningObj.SetActive(false);
            // Update does nothing in INIT or BEFORE_RUN; play begins only once Status reaches
            // GROUND_OK.
            SetStatus(EN_GAME_STATUS.INIT);

            // The warning and stage-clear animations hide themselves through these callbacks when
            // playback ends, and stage-clear user data plays a sound through AnimeUserFunc.
            WarrningSSRoot.FunctionPlayEnd   = FunctionCallBackPlayEnd;
            StageClearSSRoot.FunctionUserData = AnimeUserFunc;
            StageClearSSRoot.FunctionPlayEnd  = FunctionCallBackStageClearEnd;
            // SetPlayerData and the lines below read these, so they must be fetched first.
            GManagerSc = SingletonMonoBehaviour<GameManagerScript>.Instance;
            PDataMSc = SingletonMonoBehaviour<PlayerDataManagerScript>.Instance;
            AdMSc = SingletonMonoBehaviour<AdManager>.Instance;

            WhiteGamenStatus = -1;
            TimeScale = 1.0f;
			_savedTimeScale = TimeScale;
			// _savedTimeScale matches the starting scale, so a ResetTimeScale without an earlier
			// SetTimeScale restores 1.
			Time.timeScale = TimeScale;
            Hit_Pos = Vector2.zero;

            // どこから始めるかの確認,
            // ステージNOを設定する

            ShuukaiNum = PDataMSc.GameData.StageClearNo / 9;
            // The loop comes from cleared stages in groups of nine, capped at 3, and play restarts
            // at the first stage of that loop: StageClearNo 20 gives loop 2 and StageNo 18;
            // StageClearNo 40 gives 4, capped to 3, so StageNo 27.
            if (ShuukaiNum > 3)
            {
                ShuukaiNum = 3;
            }
            // StageNo is the absolute stage index; LoopStageNo is the index within the loop.
            StageNo = ShuukaiNum * 9;
            LoopStageNo = 0;

            NowPoints = 0;
            // Must run before SetHp below, which reads PlayerData.HpCt.
            SetPlayerData();

            if (PDataMSc.GameData.PlayCt > 0)
            {
                HakaObj.GetComponent<HakaScript>().SetDeadNum((int)PDataMSc.GameData.PlayCt);    // 墓はプレイ回数
            }
            else
            {
                HakaObj.SetActive(false);
            }
            // ViewHeartObj decides at each stage change whether to show it again.
            HeartObj.SetActive(false);

            // The loop's multiplier for this stage index times the stage's base run score; both
            // tables must have a row for ShuukaiNum and LoopStageNo.
            PointsPerSecond = PDataMSc.ExShuukaiStatusData.param[ShuukaiNum].RunScoreBai[LoopStageNo] * StageCtlSc.StageDatas[LoopStageNo].RunScore;
            SetHp(PlayerData.HpCt);
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM(EN_BGM_KIND.BGM_MAIN);

            /// Sets the current game status
            SetStatus(EN_GAME_STATUS.BEFORE_RUN);

            // Left visible here; the first NotWhiteStart fades it and GameStartFadeOutEnd then
            // deactivates it.
            FadeOutBack.SetActive(true);
            ReadParticle();
		}

        // 読むキラキラ
        private void ReadParticle()
        {
            Vector3 make_pos = new Vector3(100f, 0, 0);     // とりあえず左側の奥の見えない位置で
            for (int i = 0; i < StartReadParticles.Length; i++)
            {
                Instantiate(StartReadParticles[i], make_pos, Quaternion.identity);
            }
        }

        /// <summary>
        /// Debug values from GameManagerScript override the saved levels; otherwise each stat is
        /// read from the player status table with its own level as the row index, so each level
        /// must lie within the table. GunDamage is the base damage times its coefficient in
        /// decimal, e.g. 10 × 1.5 = 15. The gun starts off, with its next-shot countdown at the
        /// full interval.
        /// </summary>
        private void SetPlayerData()
        {
            if (GManagerSc.DebugFlg)
            {
                PlayerData.HpCt = GManagerSc.Deb_Hp;
                PlayerData.JumpCt = GManagerSc.Deb_JumpNum;
                PlayerData.GunDamage = (decimal)GManagerSc.Deb_GunDamage * (decimal)GManagerSc.Deb_GunDamageKeisuu;
                PlayerData.GunKankaku = GManagerSc.Deb_GunKankaku;
                PlayerData.GunTime = GManagerSc.Deb_GunTime;
                PlayerData.LuckLv = GManagerSc.Deb_LuckLv;
            }
            else
            {
                PlayerData.HpCt = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.HpLv].HpNum;
                PlayerData.JumpCt = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.JumpLv].JumpNum;
                PlayerData.GunDamage = (decimal)PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunDamageLv].GunDamage * (decimal)PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunDamageLv].GunDamageKeisuu;
                PlayerData.GunKankaku = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunKankakuLv].GunKankaku;
                PlayerData.GunTime = PDataMSc.ExPlayerStatusData.param[PDataMSc.GameData.GunKoukaTimeLv].GunTime;
                PlayerData.LuckLv = PDataMSc.GameData.LuckLv;
            }
            PlayerData.GunFlg = false;
            PlayerData.GunNextCt = PlayerData.GunKankaku;
        }

        /// <summary>
        /// On Update, we check various things
        /// </summary>
        private void Update()
        {
            // Setting RUN inside this block keeps it from running again on the next frame. It
            // spawns the characters at StartingPosition, frees unused assets, fades the overlay,
            // starts scoring, starts the first wave and begins the camera zoom.
            if (Status == EN_GAME_STATUS.GROUND_OK)
            {
                InstantiateCharacters(true);
                StageCtlSc.SetStageNo(StageNo);
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                NotWhiteStart(0.5f);
                SetStatus(EN_GAME_STATUS.RUN);
                AutoIncrementScore(true);
                StageCtlSc.StartWave(3, ShuukaiNum, LoopStageNo);
                StartZoomOutFunc();
            }
            else if (Status == EN_GAME_STATUS.RUN && PlayerData.GunFlg == true)
            {
                // While the gun is on, its remaining time and the shot interval both count down in
                // scaled time; only the first character fires.
                if (CurrentPlayableCharacters != null && CurrentPlayableCharacters.Count > 0)
                {
                    // 時間減らす
                    PlayerData.UseGunTime -= Time.deltaTime;
                    PlayerData.GunNextCt -= Time.deltaTime;

                    // When time runs out the gun turns off for the character too; otherwise a shot
                    // is tried once the interval has elapsed and the character is not invincible.
                    if(PlayerData.UseGunTime<=0)
                    {
                        PlayerData.UseGunTime = 0;
                        PlayerData.GunFlg = false;
                        CurrentPlayableCharacters[0].SetGunFlg(false);
                    }
                    else if (CurrentPlayableCharacters.Count > 0 && PlayerData.GunNextCt <= 0 && CurrentPlayableCharacters[0].Muteki_Flg == false)
                    {
                        // Cleared so a target from an earlier frame is not reused; CheckHitTeki
                        // fills the target and hit position by ref. The interval restarts only on
                        // a hit, so with no target the check repeats every frame.
                        Teki_Go = null;
                        if(CurrentPlayableCharacters[0].CheckHitTeki(ref Teki_Go,ref Hit_Pos))
                        {
                            CurrentPlayableCharacters[0].CreatePlayerTama(Teki_Go, Hit_Pos);
                            PlayerData.GunNextCt = PlayerData.GunKankaku;
                        }
                    }
                }
            }
        }

        private void StartZoomOutFunc()
        {
            // Tweens 0 to 1 over one second after a one-second delay, calling ValueChange by name
            // on each update.
            iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 1f, "onupdate", "ValueChange", "delay", 1.0f));
        }

        void ValueChange(float val)
        {
            // Maps the tween value linearly: at 0 each camera has orthographic size 2 at x 0, at 1
            // size 5 at x 2, and halfway gives 3.5 at x 1. The y and z of each camera are set to 0
            // as well.
            float set_val = 2 + 3 * val;
            Vector3 cameraValue = new Vector3(2 * val, 0, 0);
            
            for (int i = 0; i < ViewCamera.Length; i++)
            {
                ViewCamera[i].orthographicSize = set_val;
                ViewCamera[i].gameObject.transform.position = cameraValue;
            }
        }

		public void NextStage()
        {
            // Runs as a coroutine because the stage change waits for the fade to finish.
            StartCoroutine(StageChangeCoroutine());
        }

        private IEnumerator StageChangeCoroutine()
        {
            // A game that is already over does not advance; the check repeats after the wait,
            // since Status can change while the coroutine is suspended.
            if (Status == EN_GAME_STATUS.GAMEOVER)
            {
                yield break;
            }
            // Assigned directly; STAGE_CHANGE keeps CheckHaikeiMove true, so scrolling continues
            // during the fade, while scoring and KillCharacter pause because both require RUN.
            Status = EN_GAME_STATUS.STAGE_CHANGE;
            WhiteStart(0.5f);
            // GameStartFadeOutEnd, the fade tween's finish callback, sets the status back to -1.
            // Until then this loop waits.
            while (WhiteGamenStatus != -1)
            {
                yield return null;
            }
            HakaObj.SetActive(false);
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            if (Status == EN_GAME_STATUS.GAMEOVER)
            {
                yield break;
            }

            // The zoom is restored before the old wave objects are disabled.
            StageCtlSc.ZoomModosuFunc();   // ②呼んでからじゃないとバグるかも
            StageCtlSc.NotActiveOldWaveObj();
            // ③裏の地面をフルスタート位置に動かして表示する
            Vector3 pos = BaseGroundObj.transform.position;      // X位置だけは０のままなので動かさない
            pos.x = 0;
            BaseGroundObj.transform.position = pos;
            BaseGroundObj.SetActive(true);
            BaseGroundObj.GetComponent<BaseGroundScript>().SetGunItem();               // ガンアイテム初期化

            // 一旦ターゲットのキャラクターを非アクティヴにしてオブジェクトプールを開放
            MultiPooler.AllPoolObject_NotActive();

            StageNo++;
            // The stage number keeps increasing. The loop and the stage within the loop are
            // derived from it. With 9 stage datas, StageNo 10 gives loop 1 and stage 1. The loop
            // stops at 3, as in Start.
            ShuukaiNum = StageNo / StageCtlSc.StageDatas.Length;
            if (ShuukaiNum > 3)
            {
                ShuukaiNum = 3;
            }
            LoopStageNo = StageNo % StageCtlSc.StageDatas.Length;
            // StageCtlSc receives the new absolute number, not the loop index.
            StageCtlSc.SetStageNo(StageNo);
            // The heart roll uses the new StageNo.
            ViewHeartObj();
            // Yields one frame, so the character reposition and fade-in happen on the frame after
            // the pool and stage reset.
            yield return null;

            // Only the first character is moved back; this requires at least one current
            // character.
            CurrentPlayableCharacters[0].transform.position = StartingPosition.transform.position;
            NotWhiteStart(0.5f);
            // Recomputed for the new loop and stage; LoopStageNo indexes both RunScoreBai and
            // StageDatas.
            PointsPerSecond = PDataMSc.ExShuukaiStatusData.param[ShuukaiNum].RunScoreBai[LoopStageNo] * StageCtlSc.StageDatas[LoopStageNo].RunScore;

            SetStatus(EN_GAME_STATUS.RUN);
            StageCtlSc.StartWave(3.0f, ShuukaiNum, LoopStageNo);                      // スタートの３秒後にアクションスタート

            yield return new WaitForSeconds(0.5f);
        }

        private void ViewHeartObj()
        {
            // The chance in percent is 10 per luck level plus 10, minus 10 for each stage after
            // the first, floored at 0. Luck 2 on StageNo 2 gives 30 − 10 = 20, so a roll of 0–19
            // out of 0–99 shows the heart. At 0 no roll is made and the heart stays hidden.
            int heart_per;
            heart_per = PlayerData.LuckLv * 10 + 10;     // 初期値１０％
            heart_per = heart_per - (StageNo -1)*10;  // ステージ進むごとに１０％減っていく
            if(heart_per < 0)
            {
                heart_per = 0;
            }

            bool heart_set_flg = false;
            if(heart_per != 0)
            {
                int num;
                num = Random.Range(0, 100);
                if (num < heart_per)
                {
                    heart_set_flg = true;
                }
                else
                {
                    heart_set_flg = false;
                }
            }

            if (heart_set_flg)
            {
                HeartObj.SetActive(true);
            }
            else
            {
                HeartObj.SetActive(false);
            }
        }

        /// <summary>
        /// Plays the overlay's alpha tween in reverse over tf seconds; StageChangeCoroutine waits
        /// until GameStartFadeOutEnd returns the state to -1.
        /// </summary>
        private void WhiteStart(float tf=0.5f)
        {
            FadeOutBack.SetActive(true);
            WhiteGamenStatus = 1;
            TweenAlpha alphaTween;
            alphaTween = FadeOutBack.GetComponent<TweenAlpha>();
            alphaTween.duration = tf;
            alphaTween.enabled = true;
            alphaTween.PlayReverse();
        }

        /// <summary>
        /// Plays the tween forward over tf seconds; state 0 makes GameStartFadeOutEnd also
        /// deactivate the overlay and disable its tween.
        /// </summary>
        private void NotWhiteStart(float tf = 0.5f)
        {
            WhiteGamenStatus = 0;
            TweenAlpha alphaTween;
            alphaTween = FadeOutBack.GetComponent<TweenAlpha>();
            alphaTween.duration = tf;
            alphaTween.enabled = true;
            alphaTween.PlayForward();
        }

        /// <summary>
        /// Only after a forward fade, state 0, is the overlay hidden; after WhiteStart it stays
        /// visible. Either way the state returns to -1, which releases StageChangeCoroutine.
        /// </summary>
        public void GameStartFadeOutEnd()
        {
            if (WhiteGamenStatus == 0)
            {
                FadeOutBack.SetActive(false);
                TweenAlpha alphaTween;
                alphaTween = FadeOutBack.GetComponent<TweenAlpha>();
                alphaTween.enabled = false;
            }
            WhiteGamenStatus = -1;
        }

        public void GetGumItem()
        {
            // A pickup while the gun is on extends the remaining time: 2 s left plus GunTime 5
            // gives 7. Otherwise the gun starts with the full GunTime and a 0.3 s first-shot delay
            // instead of the full interval.
            if(PlayerData.GunFlg==true)
            {
                PlayerData.UseGunTime += PlayerData.GunTime;
            }
            else
            {
                PlayerData.GunFlg = true;
                PlayerData.UseGunTime = PlayerData.GunTime;
                PlayerData.GunNextCt = 0.3f;
            }
        }

        public void GetHeartItem()
        {
            // One HP per heart, capped at the maximum by ChangeHp.
            ChangeHp(1);
        }

        /// Sets the current game status
        public virtual void SetStatus(EN_GAME_STATUS newStatus)
        {
            Status = newStatus;
        }

        /// Resets the class' values
        public virtual void Reset()
        {
            NowPoints = 0;
            TimeScale = 1.0f;
            SetStatus(EN_GAME_STATUS.BEFORE_RUN);
        }

        /// Starts the coroutine responsible for auto incrementing the game score
        public virtual void AutoIncrementScore(bool status)
        {
            // Each true call starts a new loop and overwrites _scoreCoroutine; a false call stops
            // only the stored one.
            if (status)
            {
                StartCoroutine(_scoreCoroutine = IncrementScore());
            }
            else
            {
                StopCoroutine(_scoreCoroutine);
            }
        }

        /// Increments score every second
        protected virtual IEnumerator IncrementScore()
        {
            // Runs until stopped, adding a tenth of the per-second rate every 0.1 s of scaled
            // time; ticks outside RUN, as during a stage change, add nothing.
            while (true)
            {
                if (Status == EN_GAME_STATUS.RUN && PointsPerSecond != 0)
                {
                    AddPoints(PointsPerSecond/10);
                }
                yield return new WaitForSeconds(0.1f);
            }
        }

        /// Increments the current score of the specified amount
        public virtual void AddPoints(ulong pointsToAdd)
		{
			// Values at or above MaxValue − 5 are clamped to it and logged; the label shows group
			// separators, e.g. 1234567 as 1,234,567.
			NowPoints += pointsToAdd;
            if(NowPoints >= ulong.MaxValue - 5)
            {
                NowPoints = ulong.MaxValue - 5;
                Debug.LogError("ポイントが最大値を超えたよ");
            }

            // スコア表示
            ScoreLabel.text = string.Format("{0:#,##0}", NowPoints);
        }

        /// Sets the score to x
        public virtual void SetPoints(ulong points)
        {
			// Same clamp and label update as AddPoints, but replaces the score.
			NowPoints = points;
            if (NowPoints >= ulong.MaxValue - 5)
            {
                NowPoints = ulong.MaxValue - 5;
                Debug.LogError("ポイントが最大値を超えたよ");
            }

            // スコア表示
            ScoreLabel.text = string.Format("{0:#,##0}", NowPoints);
        }

        /// Sets the current character lives
        public virtual void SetHp(int lives)
        {
            // No cap here, unlike ChangeHp.
            CurrentHp = lives;
            HpDraw(CurrentHp);
        }

        /// Changes the current character lives
        public virtual void ChangeHp(int lives)
        {
            // The delta may be negative; the result is capped at PlayerData.HpCt, so 3 HP with a
            // maximum of 3 plus a heart stays 3.
            CurrentHp += lives;

            if (CurrentHp > PlayerData.HpCt)
            {
                CurrentHp = PlayerData.HpCt;
            }
            HpDraw(CurrentHp);
        }

        /// Sets the time scale to the one specified in the method's parameters
        public virtual void SetTimeScale(float newTimeScale)
		{
			// Saves the engine's current scale, not the TimeScale field, so ResetTimeScale
			// restores whatever was running before.
			_savedTimeScale = Time.timeScale;
			Time.timeScale = newTimeScale; 
		}

		/// Resets the time scale to the last saved time scale.
		public virtual void ResetTimeScale()
		{
			Time.timeScale = _savedTimeScale;
		}

		/// Pauses the game. Time.timescale = 0.
		public virtual void Pause()
		{
			// if the time is not already stopped
			if (Time.timeScale > 0.0f)
			{
				// Status is saved before switching to PAUSE so UnPause can restore it.
				Instance.SetTimeScale(0f);
                Debug.Log("Status = " + Status);
                _statusBeforePause = Status;
				SetStatus(EN_GAME_STATUS.PAUSE);
				Debug.Log ("Pause On");
                // A new pause UI is added under the NGUI camera object on each pause; it is not
                // removed here.
                NGUITools.AddChild(NGUICameraObj, PrePauseObj);
            }
			else
			{
				// otherwise we restore the previous time scale
				UnPause();
				Debug.Log ("UnPause");
			}
		}

		/// Restores the game to it's previous state.
		public virtual void UnPause()
		{
			// We restore the normal time scale
			Instance.ResetTimeScale();
			// we set the current game state back to whatever it was before the pause 
			Instance.SetStatus(_statusBeforePause);
		}

        /// <summary>
        /// Replaces the list with fresh instances of every prefab in PlayableCharacters, parented
        /// under AnimeParentObj. A first spawn goes to StartingPosition, a respawn to x 0 at the
        /// restart height; each gets the stats from PlayerData, and first_flg is passed on.
        /// </summary>
        protected virtual void InstantiateCharacters(bool first_flg)
        {
            // we reset the current playable characters array
            CurrentPlayableCharacters = new List<PlayableCharacter>();
            // we loop through our array of playable characters
            for (int i = 0; i < PlayableCharacters.Count; i++)
            {
                // we instantiate each playable character and place it at the location chosen for it
                PlayableCharacter newPlayer = Instantiate(PlayableCharacters[i]);
                newPlayer.transform.SetParent(AnimeParentObj.transform);
                if (first_flg)
                {
                    // The Vector2 cast drops z, so the character sits at z 0.
                    newPlayer.transform.position = (Vector2)StartingPosition.transform.position;
                }
                else
                {
                    newPlayer.transform.position = new Vector2(0, RestartPosition.transform.position.y);
                }
                newPlayer.SetInitialPosition(newPlayer.transform.position);
                newPlayer.SetPlayerData(PlayerData.JumpCt, PlayerData.GunDamage, PlayerData.GunKankaku, PlayerData.GunTime, first_flg) ;
                CurrentPlayableCharacters.Add(newPlayer);
            }
        }

		/// Kills the character specified in parameters
		public virtual void KillCharacter(PlayableCharacter player, bool otita_flg = true)
		{
            // With otita_flg true the character is removed and respawned; with false it stays,
            // gets its jumps reset and 0.5 s of invincibility, unless this is the last HP.
            StartCoroutine(KillCharacterCo(player, otita_flg));
        }

        protected virtual IEnumerator KillCharacterCo(PlayableCharacter player, bool otita_flg)
        {
            // Hits outside RUN are ignored, which covers stage changes, pause and game over.
            if (Status != EN_GAME_STATUS.RUN)
            {
                yield break;
            }

            // On the last HP from a non-removing hit the character is only flagged to die; a
            // removing hit on the last HP takes the else path, so the character is removed first.
            // AllCharactersAreDead then ends the game in both cases.
            if (CurrentHp <= 1 && otita_flg == false)
            {
                // 最後のライフの場合
                CurrentPlayableCharacters[0].SetDieFlg(true);
            }
            else
            {
                if (otita_flg)
                {
                    // プレイヤーがエネミーに落とされた場合、新しいキャラを生成する
                    CurrentPlayableCharacters.Remove(player);
                    player.Die();
                }
                else
                {
                    // プレイヤーがエネミーにぶつかったけど落とさなかっため、ジャンプ回数リセットのみ
                    player.ResetJumpNum();
                    player.SetMutekiFlg(true);        // 一定時間無敵にしたい
                    player.MutekiTime = 0.5f;        // 一定時間無敵にしたい
                }
            }

            // Waits one frame before the HP loss and game-over check.
            yield return null;
            // Runs for every accepted hit, not only when no character is left; it decides between
            // game over and losing one HP.
            AllCharactersAreDead(otita_flg);
        }

        private IEnumerator DieEnshutu()
        {
            // Shows KuraiImage for 0.3 s of scaled time.
            KuraiImage.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            KuraiImage.SetActive(false);
        }

        /// <summary>
        /// All characters are dead.
        /// If there are any lives left, instantiate new characters
        /// </summary>
        protected virtual void AllCharactersAreDead(bool otita_flg)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_DIE, false);
            // HP is checked before it is reduced: with 1 left the hit ends the game; with 2 it
            // drops to 1 and play continues.
            if (CurrentHp <= 1)
            {
                ChangeHp(-1);
                SetStatus(EN_GAME_STATUS.GAMEOVER);
                // Stops pooled objects and the background; CheckHaikeiMove is already false under
                // GAMEOVER.
                AllStageObjectStop();
                StartCoroutine(DieEnshutu());   // 死んだときに画面を暗くする
                // Best score, this run's score and the reached stage are written before saving.
                if (PDataMSc.GameData.MaxPoint < NowPoints)
                {
                    PDataMSc.GameData.MaxPoint = NowPoints;
                }
                PDataMSc.KonkaiPoint = NowPoints;
                PDataMSc.AddPoint(NowPoints);
                PDataMSc.KonkaiClearStageNo = StageNo;
                // If TutorialSt is not -1 it is set to 1 and the counters are left alone; only
                // with -1 are the three counters decremented toward 0 and PlayCt increased.
                if (PDataMSc.GameData.TutorialSt != -1)
                {
                    PDataMSc.GameData.TutorialSt = 1;
                }
                else
                {
                    // リザルトシーンの広告用データーの設定
                    if (PDataMSc.GameData.ZenmenKoukokuCt > 0)
                    {
                        PDataMSc.GameData.ZenmenKoukokuCt--;
                    }
                    if (PDataMSc.GameData.MovieKoukokuCt > 0)
                    {
                        PDataMSc.GameData.MovieKoukokuCt--;
                    }
                    if (PDataMSc.GameData.ReviewCt > 0)
                    {
                        PDataMSc.GameData.ReviewCt--;
                    }

                    PDataMSc.GameData.PlayCt++;
                }
                PDataMSc.SaveData();
                StartCoroutine(ChangeGameGamen("ResultScene", 1.0f));
            }
            else
            {
                // otherwise we just instantiate a new character
                if (otita_flg)
                {
                    // Only a removing hit spawns a replacement, at the restart position.
                    InstantiateCharacters(false);
                }
                StartCoroutine(DieEnshutu());   // 死んだときに画面を暗くする
                ChangeHp(-1);
            }

        }

        // ストップボタンを押したとき
        public void StopButton()
        {
            // Acts only during RUN; since Pause switches to PAUSE, a second press does nothing.
            if (Status == EN_GAME_STATUS.RUN)
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_PIKO_OK, false);
                Pause();
            }
        }

        private void HpDraw(int zan_hp)
        {
            // With 3 HP and 5 objects, objects 0–2 show and 3–4 hide; zero or negative HP hides
            // all.
            for(int i=0 ; i < HpViewObjs.Length ; i++)
            {
                if (i < zan_hp)
                {
                    HpViewObjs[i].SetActive(true);
                }
                else
                {
                    HpViewObjs[i].SetActive(false);
                }
            }
        }

        private void AllStageObjectStop()
        {
            MultiPooler.AllPoolObject_MoveStop();
            BGImageMSc.StopBackGround();
        }

        public bool CheckHaikeiMove()
        {
            // MovingObject and Parallax skip their movement when this is false, so scrolling
            // continues through stage changes but stops in pause, game over and before the run.
            if (Status == EN_GAME_STATUS.RUN || Status == EN_GAME_STATUS.STAGE_CHANGE || Status == EN_GAME_STATUS.STAGE_CHANGE_INIT)
            {
                return true;
            }
            return false;
        }


        public void GetBossScore(ref ulong boss_score)
        {
            // The loop's enemy multiplier at this stage index times the stage's boss score,
            // returned through the ref parameter.
            boss_score = PDataMSc.ExShuukaiStatusData.param[ShuukaiNum].TekiScoreBai[LoopStageNo] * StageCtlSc.StageDatas[LoopStageNo].BossScore;
        }

        public void AddBossScore(EN_TEKI_TYPE teki_type)
        {
            ulong boss_score = 0;
            // Only BOSS enemies add points here.
            if (teki_type == EN_TEKI_TYPE.BOSS)
            {
                GetBossScore(ref boss_score);
                AddPoints(boss_score);
            }
        }

        private IEnumerator ChangeGameGamen(string scene_name, float wait_time = 0)
        {
            // ロード開始から移動するまで１秒ソワソワさせる
            yield return new WaitForSeconds(1);
            AsyncOperation async = SceneManager.LoadSceneAsync(scene_name);
            async.allowSceneActivation = false;

            while (async.progress < 0.899f)
            {
                yield return new WaitForSeconds(0);
            }
            AdMSc.HideCustomBanner();
            if (wait_time != 0)
            {
                yield return new WaitForSeconds(wait_time);
            }
            SingletonMonoBehaviour<FadeManager>.Instance.LoadLevelSyncOn(0.3f, async);
        }

        public void OnPressGamen(bool isDown)
        {
            // A press starts and a release ends the main action on every current character; before
            // the first spawn the list is null and input is ignored.
            if (CurrentPlayableCharacters != null)
            {
                if (isDown)
                {
                    for (int i = 0; i < CurrentPlayableCharacters.Count; i++)
                    {
                         CurrentPlayableCharacters[i].MainActionStart();
                    }
                }
                else
                {
                    for (int i = 0; i < CurrentPlayableCharacters.Count; i++)
                    {
                        CurrentPlayableCharacters[i].MainActionEnd();
                    }
                }
            }
        }

        public void WarrningStart()
        {
            // Shows the warning animation and starts a looping sound; FunctionCallBackPlayEnd,
            // registered in Start, hides it and stops the loop when playback ends.
            WarrningObj.SetActive(true);
            WarrningSSRoot.HideSetForce(-1, false, false);
            WarrningSSRoot.AnimationPlay(0, 1, -1, 0, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySE_Loop(EN_SE_SYSTEM.SE_WARRNING);

        }

        public bool FunctionCallBackPlayEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
        {
            WarrningObj.SetActive(false);
            WarrningSSRoot.HideSetForce(-1, true, false);
            SingletonMonoBehaviour<SoundManager>.Instance.StopSE_Loop();
            return (true);
        }

        public void StageClearStart()
        {
            // Its sound comes through AnimeUserFunc, and FunctionCallBackStageClearEnd hides it
            // when playback ends.
            StageClearObj.SetActive(true);
            StageClearSSRoot.HideSetForce(-1, false, false);
            StageClearSSRoot.AnimationPlay(0, 1, -1, 0, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty, int.MinValue, string.Empty, int.MaxValue);
        }

        public bool FunctionCallBackStageClearEnd(Script_SpriteStudio_Root InstanceRoot, GameObject ObjectControl)
        {
            StageClearObj.SetActive(false);
            StageClearSSRoot.HideSetForce(-1, true, false);
            return (true);
        }

        public void AnimeUserFunc(Script_SpriteStudio_Root InstanceRoot, string PartsName, int PartsID, int AnimationNo, int FrameNoDecode, int FrameNoKeyData, Library_SpriteStudio.Data.AttributeUserData Data, bool FlagWayBack)
        {
            // Called for user data in the stage-clear animation; only numeric data equal to 1
            // plays the sound.
            if ((Data.IsNumber) && (Data.Number == 1))
            {
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(EN_SE_SYSTEM.SE_GUN, false);
            }
        }
    }
}

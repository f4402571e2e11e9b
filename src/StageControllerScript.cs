/*
 * Holds per-stage data and drives the sequence of stages and waves. At start it hides its children
 * and waits until the pooler's ground data is ready and the status is BEFORE_RUN. It then briefly
 * activates every pooled object to collect the GroundObjScript on each object tagged
 * GroundSpriteTag, and sets the status to GROUND_OK. Stage numbers map onto StageDatas in a cycle,
 * reapplying ground sprites, background and camera color. Waves advance through NowWaveTekiZenmetu
 * and StartWave, and the last wave starts a camera zoom-out tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;

public class StageControllerScript : MonoBehaviour
{
	private int StageNo;		//今のステージ番号(ゲーム上の0〜)
	private int LoopStageNo;		//今のステージ番号(5ずつループする0〜4)
	[HideInInspector]
	public int WaveNo;

	public Camera MainCamera;
	public Camera[] ViewCamera;

	private GameObject[] GroundTagObj;
	[HideInInspector]
	public GroundObjScript[] GroundObjSc;		//ビルボードでなくSpriteObj　(0:ground,1:ground2)

	//シーンシートの数だけ______
	public StageDataClass[] StageDatas;

	[HideInInspector]
	public bool ZoomOutFlg;

	void Awake(){
		// The lists are created in Awake so they exist before any SetStageGround call adds to
		// them.
		for( int i = 0 ; i < StageDatas.Length ; i++ ){
			StageDatas[i].GroundObj = new List<GameObject>();
		}
	}

	void Start () {
		StageNo = 0;
		LoopStageNo = 0;
		ZoomOutFlg = false;

		for( int i = 0 ; i < this.gameObject.transform.childCount ; i++ ){
			this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
		}

		StartCoroutine(StartFuncCo());
	}

	private IEnumerator StartFuncCo(){
		while(RunGameManager.Instance.MultiPooler.GroundDataOKFlg == false){
			yield return null;
		}
		while(RunGameManager.Instance.Status != EN_GAME_STATUS.BEFORE_RUN){
			yield return null;
		}

		RunGameManager.Instance.MultiPooler.SetAllPoolObjectActive(true);
		// Waits a frame after activating, because FindGameObjectsWithTag returns only active
		// objects.
		yield return null;

		GroundTagObj = GameObject.FindGameObjectsWithTag("GroundSpriteTag");
		GroundObjSc = new GroundObjScript[GroundTagObj.Length];
		Debug.Log("GroundSpriteTagの数 = " + GroundTagObj.Length);
		
		for( int i = 0 ; i < GroundTagObj.Length ; i++ ){
			GroundObjSc[i] = GroundTagObj[i].GetComponent<GroundObjScript>();
		}
		RunGameManager.Instance.MultiPooler.SetAllPoolObjectActive(false);
		RunGameManager.Instance.SetStatus(EN_GAME_STATUS.GROUND_OK);
	}

	//GroundのSetFuncから______________________
	public void SetStageGround( GameObject go , string grond_name ){
		for( int i = 0 ; i < StageDatas.Length ; i++ ){
			for( int j = 0 ; j < StageDatas[i].GroundBase.Length ; j++ ){
				// A ground that matches several GroundBase entries is added once for each match.
				if( grond_name.Equals(StageDatas[i].GroundBase[j].name) ){
					StageDatas[i].GroundObj.Add(go);
				}
			}
		}
	}

	public void SetStageNo(int sno){
		// Passing the current stage number does nothing, so the wave number is not reset.
		if( StageNo != sno ){
			StageNo = sno;
			// With 5 entries, stage 7 uses StageDatas[2].
			LoopStageNo = sno % StageDatas.Length;
			SetStageImage();
			SetBackGroundImage();
			SetWaveNo(0);
			MainCamera.backgroundColor = StageDatas[LoopStageNo].BackColor;
		}
	}

	private void SetBackGroundImage() {
		RunGameManager.Instance.BGImageMSc.SetBackGround( 0, StageDatas[LoopStageNo].BackSprite );
		RunGameManager.Instance.BGImageMSc.SetBackGround( 1, StageDatas[LoopStageNo].DecoSprite );
	}

	public void SetWaveNo(int wno){
		this.WaveNo = wno;
	}

	public void StartWave( float wait_time, int shuukai, int stageno ){
		this.StartCoroutine(this.StartNextWaveCoroutine( wait_time, shuukai, stageno ));
	}

	private IEnumerator StartNextWaveCoroutine( float tct, int shuukai, int stageno ){
		yield return new WaitForSeconds(tct);

		NotActiveOldWaveObj();

		WaveObjScript wsc = StageDatas[LoopStageNo].WaveObj[WaveNo].GetComponent<WaveObjScript>();
		// Waits until the wave object is inactive before initializing it again.
		while( wsc.gameObject.activeSelf == true ){
			yield return null;
		}

		// The final wave is index Length - 1; it gets true, may raise the warning and starts the
		// zoom-out.
		if( WaveNo >= StageDatas[LoopStageNo].WaveObj.Length - 1 ){
			wsc.WaveTekiInit(shuukai, true, stageno);

			if( RunGameManager.Instance.PDataMSc.GameData.StageClearNo <= StageNo ){
				RunGameManager.Instance.WarrningStart();
			}
			ZoomOutFunc();
		}else{
			wsc.WaveTekiInit(shuukai, false, stageno );
		}
	}

	//歓声出るとき用
	private void ZoomOutFunc(){
		ZoomOutFlg = true;
		iTween.ValueTo(this.gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 3.0f, "onupdate", "ValueChange"));
	}

	public void ZoomModosuFunc(){
		iTween.Stop(this.gameObject);
		ZoomOutFlg = false;

		for(int i = 0 ; i < ViewCamera.Length ; i++ ){
			// Restores the values the tween has at val 0.
			ViewCamera[i].orthographicSize = 5.0f;
			ViewCamera[i].gameObject.transform.position = new Vector3(2, 0, 0);
		}
		MainCamera.orthographicSize = 5.0f;
		MainCamera.gameObject.transform.position = new Vector3(2, 0, 0);
	}

	private void ValueChange(float val){
		// val goes from 0 to 1 over 3 seconds, so size goes from 5 to 7.5 and x from 2 to 3.26; at
		// 0.5 the size is 6.25 and x is 2.63.
		float size = 5.0f + 2.5f * val;
		Vector3 vec = new Vector3(2.0f + 1.26f * val, 0, 0);
		for(int i = 0 ; i < ViewCamera.Length ; i++ ){
			ViewCamera[i].orthographicSize = size;
			ViewCamera[i].gameObject.transform.position = vec;
		}
		MainCamera.orthographicSize = size;
		MainCamera.gameObject.transform.position = vec;
	}

	public void NotActiveOldWaveObj() {
		// Wave 0 has no previous wave to switch off.
		if( WaveNo != 0 ){
			StageDatas[LoopStageNo].WaveObj[WaveNo-1].GetComponent<WaveObjScript>().WaveOnOff(false);
		}
	}

	public void NowWaveTekiZenmetu(){
		WaveNo += 1;
		//最後の壁前で、全滅したらステージクリア
		if( WaveNo >= StageDatas[LoopStageNo].WaveObj.Length ) {
			RunGameManager.Instance.NextStage();
		}else{
			StartWave(0.5f, RunGameManager.Instance.ShuukaiNum, RunGameManager.Instance.LoopStageNo);
		}
	}

	public void StageClearCheck(){
		// True only on the last wave of a stage whose number is at or above StageClearNo.
		if( WaveNo + 1 >= StageDatas[LoopStageNo].WaveObj.Length && RunGameManager.Instance.PDataMSc.GameData.StageClearNo <= StageNo ){
			RunGameManager.Instance.StageClearStart();
		}
	}

	public void SetStageImage() {
		EN_GROUND_KIND eg_kind;
		for( int i = 0 ; i < GroundObjSc.Length ; i++ ){
			eg_kind = GroundObjSc[i].GroundKind;
			// GroundKind is used as the index into Ground_Sprite; GroundObjSc is null until
			// StartFuncCo has collected it.
			GroundObjSc[i].SetSprite( StageDatas[LoopStageNo].Ground_Sprite[(int)eg_kind] );
		}
	}
}

/*
 * Applies a player shot's hit to the target object passed into SetPlayerTama, then shows a short
 * beam and a hit effect. SetPlayerTama has to run before Start, because Start reads Teki_go,
 * Damage and HitPos. The components on the target decide what happens: it is removed with a
 * particle, or its own damage method is called. The beam sprite is stretched toward the hit point,
 * hidden after 0.05 seconds, and the object is destroyed 0.5 seconds after that.
 */
using UnityEngine;
using Library_SpriteStudio;
using Library_SpriteStudio.Data;
using MoreMountains.InfiniteRunnerEngine;

public class PlayerTamaScript : MonoBehaviour
{
	private decimal Damage;				//ダメージ量
	public SpriteRenderer SpRen;
	public GameObject PreHitObj;
	private GameObject Teki_go;
	private Vector2 HitPos;

	public LayerMask GroundMask;			//当たり判定

	void Start () {
		//スクロール有りの時_____________________
		if( Teki_go.CompareTag("TekiTamaAtkOkTag") == true ){				//トゲボールだったら
			Instantiate(RunGameManager.Instance.PreTekiEndParticleObj, Teki_go.transform.position, Quaternion.identity);
			TekiAtkOkTamaScript tssc = Teki_go.GetComponent<TekiAtkOkTamaScript>();
			tssc.DestroyObje(0.1f);
		}else if( Teki_go.GetComponent<TekiScript>() != null ){						//詫石だったら
			TekiScript tssc = Teki_go.GetComponent<TekiScript>();
			tssc.AtariTama(Damage);
		}else if( Teki_go.GetComponent<Script_SpriteStudio_Collider>() != null){	//ドロップ系だったら
			Script_SpriteStudio_Collider hitsc = Teki_go.GetComponent<Script_SpriteStudio_Collider>();
			hitsc.AtariKaraUketaFunc(Damage);
		}
		//______________________

		Vector3 pos = new Vector3(HitPos.x + 0.3f, HitPos.y, 0.0f);

		GameObject obj = Instantiate(PreHitObj, pos, Quaternion.identity) as GameObject;
		MovingObject obj_sc = obj.GetComponent<MovingObject>();				//移動を止める
		// Disabling MovingObject keeps the spawned hit effect where it was placed.
		obj_sc.enabled = false;

		//半径を求める_________________
		float length = Vector3.Distance(pos, this.gameObject.transform.position);
		// Caps the beam length, so a hit 9 units away still gives an x scale of 6.
		if( length > 6 ){
			length = 6;
		}
		SpRen.gameObject.transform.localScale = new Vector3(length, 1, 1);
		//_____________________________
		
		this.Invoke("SpriteNonView", 0.05f);
	}

	void SpriteNonView(){
		SpRen.enabled = false;
		Destroy(this.gameObject, 0.5f);
	}

	//自分がSetされるときに_______________________
	public void SetPlayerTama(decimal da, Vector3 apoint, GameObject go, Vector2 hit) {
		// The apoint argument is not stored; only damage, target and hit point are kept for Start.
		Damage = da;
		Teki_go = go;
		HitPos = hit;
	}
}

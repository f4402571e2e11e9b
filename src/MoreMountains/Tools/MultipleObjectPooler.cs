using UnityEngine;
using System.Collections.Generic;
using MoreMountains.InfiniteRunnerEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Keeps copies of the ground pattern prefabs and lays them ahead of the scrolling ground.
	/// A pattern's origin is its left edge; its colliders' right end is its right edge.
	/// </summary>
	public class MultipleObjectPooler : MonoBehaviour
	{
		/// the ground pattern prefabs, those of every stage
		public GameObject[] GameObjectsToPool;
		/// how many copies of each prefab are kept
		public int PoolSize = 2;
		/// a new piece is laid while the last piece ends left of this x
		public float SpawnX = 20f;
		/// a piece that ends left of this x goes back to the pool
		public float DestroyX = -15f;

		[HideInInspector]
		public bool GroundDataOKFlg;

		protected List<GameObject> _pool;
		protected GameObject _lastObj;

		/// <summary>
		/// Filled in Start, after StageControllerScript.Awake has made its ground lists.
		/// </summary>
		protected virtual void Start()
		{
			_pool = new List<GameObject>();
			StageControllerScript stage_sc = RunGameManager.Instance.StageCtlSc;
			for (int i = 0; i < GameObjectsToPool.Length; i++)
			{
				for (int j = 0; j < PoolSize; j++)
				{
					GameObject go = Instantiate(GameObjectsToPool[i], transform);
					go.name = GameObjectsToPool[i].name;
					go.SetActive(false);
					stage_sc.SetStageGround(go, GameObjectsToPool[i].name);
					_pool.Add(go);
				}
			}
			GroundDataOKFlg = true;
		}

		/// <summary>
		/// After the ground has moved this frame, so a new piece meets the last one exactly.
		/// </summary>
		protected virtual void LateUpdate()
		{
			if (!GroundDataOKFlg || !RunGameManager.Instance.CheckHaikeiMove())
			{
				return;
			}
			GameObject base_obj = RunGameManager.Instance.BaseGroundObj;
			if (base_obj.activeSelf && RightEdge(base_obj) < DestroyX)
			{
				base_obj.SetActive(false);
			}
			for (int i = 0; i < _pool.Count; i++)
			{
				if (_pool[i].activeSelf && RightEdge(_pool[i]) < DestroyX)
				{
					_pool[i].SetActive(false);
				}
			}
			// After the pool is emptied the base ground is the piece to lay after.
			if (_lastObj == null || !_lastObj.activeSelf)
			{
				_lastObj = base_obj.activeSelf ? base_obj : null;
			}

			while (_lastObj != null && RightEdge(_lastObj) < SpawnX)
			{
				GameObject next = FreeGround();
				if (next == null)
				{
					return;
				}
				Vector3 pos = next.transform.position;
				pos.x = RightEdge(_lastObj);
				next.transform.position = pos;
				next.SetActive(true);
				next.GetComponent<GroundPatternScript>().SetItemRandom();
				Reactivate(next.transform);
				_lastObj = next;
			}
		}

		/// A free copy from the current stage's ground list, at random
		protected virtual GameObject FreeGround()
		{
			StageControllerScript stage_sc = RunGameManager.Instance.StageCtlSc;
			List<GameObject> grounds = stage_sc.StageDatas[RunGameManager.Instance.LoopStageNo].GroundObj;
			List<GameObject> free = new List<GameObject>();
			for (int i = 0; i < grounds.Count; i++)
			{
				if (!grounds[i].activeSelf)
				{
					free.Add(grounds[i]);
				}
			}
			return free.Count > 0 ? free[Random.Range(0, free.Count)] : null;
		}

		protected virtual float RightEdge(GameObject go)
		{
			float x = go.transform.position.x;
			foreach (Collider2D c in go.GetComponents<Collider2D>())
			{
				if (c.enabled && go.activeInHierarchy)
				{
					x = Mathf.Max(x, c.bounds.max.x);
				}
			}
			foreach (Transform t in go.transform)
			{
				x = Mathf.Max(x, RightEdge(t.gameObject));
			}
			return x;
		}

		protected virtual void Reactivate(Transform t)
		{
			foreach (ReactivateOnSpawn r in t.GetComponents<ReactivateOnSpawn>())
			{
				r.Reactivate();
			}
			foreach (Transform c in t)
			{
				Reactivate(c);
			}
		}

		public void SetAllPoolObjectActive(bool tb)
		{
			for (int i = 0; i < _pool.Count; i++)
			{
				_pool[i].SetActive(tb);
			}
		}

		public void AllPoolObject_NotActive()
		{
			SetAllPoolObjectActive(false);
			_lastObj = null;
		}

		/// The pieces stay where they are until they are laid again
		public void AllPoolObject_MoveStop()
		{
			List<GameObject> grounds = new List<GameObject>(_pool);
			grounds.Add(RunGameManager.Instance.BaseGroundObj);
			for (int i = 0; i < grounds.Count; i++)
			{
				MovingObject mo = grounds[i].GetComponent<MovingObject>();
				if (mo != null)
				{
					mo.Speed = 0;
				}
			}
		}
	}
}

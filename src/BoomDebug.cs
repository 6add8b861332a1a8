/*
 * Each frame, unless the launcher is a BoomStaticAutoLaunch or cantUpdate is set, spawns a debug
 * ball at the barrel's position and rotation, records its spawn time in listDB and gives the ball
 * a callback. When the most recently recorded ball reports, CheckCannon turns runs of hits into
 * durations on the label and clears the records. If a ball reaches another launcher, that
 * launcher's TestAccept runs, this launcher is cleared, every stored ball is destroyed and this
 * component removes itself. If a ball hits a wall, only that ball is destroyed.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// 发射器增加调试功能
/// </summary>
public class BoomDebug : MonoBehaviour
{
	private float dTime;
	
	private UILabel lbl;
	Transform txt;
	private ZSBoomAbstract cannonBase;

	private List<Transform> bulls = new List<Transform>();

	[SerializeField]
	public List<cannonDB> listDB = new List<cannonDB>();
	
	public bool cantUpdate;

	private float pTime;

	private bool canCross;

	private string str = string.Empty;
	

	void Awake()
	{
		cannonBase = GetComponent<ZSBoomAbstract>();
		txt = PoolManager.instance.poolEffect.DoSpawn("Effect_TestCannon");
		txt.parent = transform;
		txt.localPosition = Vector3.zero;
		// 对应lable
		lbl = txt.Find("lbl_Txt").GetComponent<UILabel>();
		lbl.text = string.Empty;
	}

	void Update()
	{
		// Auto-launch launchers are never probed; the label stays empty for them.
		if (cannonBase.GetType() == typeof(BoomStaticAutoLaunch))
		{
			return;
		}
		if (cantUpdate)
		{
			return;
		}
		// 复用同一个特效
		Transform _bullet = PoolManager.instance.poolEffect.DoSpawn("Effect_DebugCannon");
		_bullet.Find("mainrole01/004").gameObject.SetActive(false);
		// 出生位置
		_bullet.position = cannonBase.m_barrel == null ? transform.position : cannonBase.m_barrel.transform.position;
		// 出生角度
		_bullet.rotation = cannonBase.m_barrel == null ? transform.rotation : cannonBase.m_barrel.transform.rotation;
		// 收集进去
		bulls.Add(_bullet);

		

		cannonDB _db = new cannonDB();
		_db.currTime = Time.time;
		listDB.Add(_db);

		// 初始化子弹
		_bullet.GetComponent<BoomDebugBullet>().Init((isCross, mTime) =>
		{
			_db.isCruss = isCross;
			// The lambda holds _db by reference, so the flag set above updates the entry in
			// listDB. Earlier balls only set their flag, and the latest one triggers the
			// evaluation.
			if (listDB.Count > 0 && _db == listDB[listDB.Count - 1])
			{
				
				CheckCannon();
			}
			// 已经碰撞到别的发射器
			if (isCross)
			{
				
				cantUpdate = false;
				_bullet.GetComponent<BoomDebugBullet>().acceptCB.TestAccept();
				cannonBase.clear();

				for (int i = 0; i < bulls.Count; i ++)
				{
					if (bulls[i] != null)
					{
						Destroy(bulls[i].gameObject);
						bulls.RemoveAt(i);
						// Stepping back after RemoveAt keeps the loop on the element that shifted
						// into slot i.
						i--;
					}
				}
				
				Destroy(this);
				
			}
			// 碰到wall,回收此子弹不做记录
			else
			{
				if (bulls.Contains(_bullet))
				{
					bulls.Remove(_bullet);
				}

				if (_bullet != null)
				{
					Destroy(_bullet.gameObject);
				}
			}
		}, cannonBase);

	}

	public void DoDebug(bool suss)
    {
    }

	private void CheckCannon()
	{
		

		
		for (int i = 0; i < listDB.Count; i ++)
		{
			
			bool _isCruss = listDB[i].isCruss;
			if (_isCruss)
			{
				if (!canCross)
				{
					canCross = true;
					pTime = listDB[i].currTime;
				}

				if (i == listDB.Count - 1 && canCross)
				{
					canCross = false;

					dTime = listDB[i].currTime - pTime;
					if (dTime != 0)
					{
						str += System.Math.Round(dTime, 2) + "s" + "\n";
					}
				}
			}
			else
			{
				if (canCross)
				{
					canCross = false;
					dTime = listDB[i].currTime - pTime;
					if (dTime != 0)
					{
						str += System.Math.Round(Mathf.Abs(dTime), 2) + "s" + "\n";
					}
				}
			}
		}

		// Detaches the label and pins it at the launcher's current world position.
		txt.parent = null;
		txt.position = transform.position;
		lbl.text = (str == string.Empty) ? "0" : str;

		listDB.Clear();
		str = string.Empty;
	}

	public class cannonDB
	{
		[SerializeField]
		public bool isCruss;
		[SerializeField]
		public float currTime;
	}
}

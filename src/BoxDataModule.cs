/*
 * Keeps the state of the phone's box columns and rolls and opens reward boxes. GetBox raises a
 * stored chance by a fixed step on each call and, on a hit, hands out the next entry of the
 * boxTypes rotation, saving the rotation index through ModulePrefs. InitBoxData has to run before
 * the column methods, since it loads boxColumnDatas from a ')' and '|' delimited prefs string that
 * SaveBoxColumnData rewrites after each change. GetBoxReward reads the Box, RandItemIDs and
 * Item_Award tables to build a coin reward plus stacks drawn without repetition, and
 * SaveBoxRewarData pays them out through ViewTools.DoAward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LocalModels.Bean;
using System.Text;
using System.Linq;

/// <summary>
/// Registered under DataNames.BoxDataModule; OperateEvent and RegisterEvents are empty, so the
/// module reacts to no events.
/// </summary>
public class BoxDataModule : ZS_DATA_INTERFACE, ZS_EVENT_EXECUTE
{
	/// <summary>
	/// While false, GetBox returns 0 at once and leaves getBoxP unchanged.
	/// </summary>
	public bool IsCanGetBox=false;

	public bool IsOpenedBoxDetial=false;
	//抽宝箱的概率值,抽中宝箱后减去;每次进主界面增加此概率值
	public int getBoxP=0;

	//最后获得的宝箱,避免多次获得一样的宝箱
	private int lastBoxIndex=0;

	//最近一次获取的宝箱、
	public int curGetBoxType=0;
	public int showBoxID=0;
	//这就是手机那里可以放置宝箱的位置个数
	public  const int boxColumnNum=4;
	/// <summary>
	/// Null until InitBoxData runs; the scanning and indexing methods below use it without a null
	/// check, so InitBoxData must come first.
	/// </summary>
	public BoxDataInfo[] boxColumnDatas;
    /// <summary>
    /// Rotation of box IDs handed out by GetBox, indexed by lastBoxIndex; it holds only 1, 2 or 3,
    /// so a hit never yields the 0 that GetBox returns for no box.
    /// </summary>
    public int[] boxTypes = new int[40] { 3, 2,3, 1, 3, 3, 3, 2,3, 3,
                                                 3, 3, 2, 3, 3, 3,3,2, 3, 2,  
                                                 3, 3, 3, 1, 3, 3,3, 3, 3, 2,  
                                                 3, 3, 3, 2, 3, 3,2, 3, 3, 3 };
    /// <summary>
    /// Wrap point of lastBoxIndex: it is 3 until InitBoxData sets it to boxTypes.Length (40), so
    /// hits before that cycle through only the first three entries.
    /// </summary>
    private int maxBoxNum=3;
	//抽宝箱概率
	private int addGetBoxP=8;
	/// <summary>
	/// getBoxP must exceed this before any roll: stepping by 8 from 0, the first two calls (8, 16)
	/// return 0 and the third (24) rolls.
	/// </summary>
	private int leastP=16;
	private string key_box_lastBoxIndex="BoxGetIndex";
	private string key_BoxColumn="BoxColumnInfo";//箱子位置信息
	/// <summary>
	/// Restores the rotation position saved by GetBox, so boxes keep their order across sessions;
	/// column data is loaded later by InitBoxData.
	/// </summary>
	public BoxDataModule ()
	{
		lastBoxIndex = ModulePrefs.GetInt (key_box_lastBoxIndex, 0);

}

	/// <summary>
	/// Looked up through the data system on every read rather than cached.
	/// </summary>
	private GameDataModule GameDM
    {
        get
        {
            return ZS_Entity<ZS_DataSystemController>.GetEntity()
						   .GetDataModule<GameDataModule>(DataNames.GAME);
        }
    }


	/// <summary>
	/// Empties a column by clearing its ID and setting it back to Lock, then saves every column.
	/// </summary>
	public void OpenBoxColumnData(int index)
	{
		boxColumnDatas [index].boxID = 0;
		boxColumnDatas [index].unlockState=BoxDataInfo.BoxStateType.Lock;

		//宝箱列数据永远不会删除，这样做是为了明确知道是第几个箱子位置

		SaveBoxColumnData ();


}
public void OperateEvent (ZS_EVENTDATA eventObject)
{
}
public string GetName ()
{
	return DataNames.BoxDataModule;
}
public void RegisterEvents (ZS_EVENT_MANAGER eventSystem)
{

}

	/// <summary>
	/// 初始化宝箱模块,进主界面调用一次
	/// </summary>
	public void InitBox()
	{
		curGetBoxType=GetBox ();
	}


	public void ClearCurTempBoxState()
	{
		curGetBoxType = 0;

	}
	/// <summary>
	/// 获取宝箱的ID
	/// </summary>
	public int GetBox()
	{
		if (!IsCanGetBox)
			return 0;
		int getBoxID=0;

		// Worked example: getBoxP 16 becomes 24, p is drawn from 0 to 99, and p < 24 gives a 24%
		// hit; a hit drops getBoxP to -76, so 12 more calls are needed before the next roll.
		getBoxP+=addGetBoxP;

		if (getBoxP <= leastP)
			return getBoxID;
		

		//所有boxTypes数组一定要有值,不然我这算法时有隐患,所以数组里的内容要确保不会获取到0
		int p=UnityEngine.Random.Range (0, 100);

		if (p < getBoxP)
		{
			 
			getBoxID=boxTypes[lastBoxIndex];
			// Subtracting 100 instead of zeroing carries any surplus over: at 108 the hit is
			// certain and the next climb starts from 8.
			getBoxP -= 100;

				// Advances the rotation and wraps to 0 at maxBoxNum; the new position is saved at
				// once so it survives a restart.
				if (lastBoxIndex + 1 >= maxBoxNum)
				{
					lastBoxIndex = 0;

				}
				else
					lastBoxIndex ++;
				ModulePrefs.SetInt (key_box_lastBoxIndex, lastBoxIndex);
			
		}

		return getBoxID;
	}




	public void InitBoxData()
	{

		// The guard makes repeated calls no-ops, so columns already loaded are not reloaded over
		// in-memory changes.
		if (isInitBoxed)
			return;

        maxBoxNum = boxTypes.Length;

        boxColumnDatas = Get_BoxDataInfos();

		isInitBoxed = true;
	
	}

	private bool isInitBoxed=false;
	/// <summary>
	/// 是否有宝箱正在进行解锁倒计时
	/// </summary>
	/// <returns><c>true</c>, if unlocking box was ised, <c>false</c> otherwise.</returns>
	public bool IsUnlockingBox(int columnIndex)
	{
		// Needs loaded columns and a valid columnIndex; a column whose isExist is false never
		// counts as unlocking, whatever its state.
		if (boxColumnDatas [columnIndex].isExist &&boxColumnDatas[columnIndex].unlockState==BoxDataInfo.BoxStateType.Unlocking)
		{
			return true;

		}

		return false;
	}



	/// <summary>
	/// 获取解锁中的那个宝箱列，没宝箱返回-1
	/// </summary>
	public int GetUnlockingBoxColumnIndex()
	{
		
		// Returns the first match in column order, so if several columns were Unlocking only the
		// lowest index is reported.
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			if (boxColumnDatas [i].isExist &&boxColumnDatas[i].unlockState==BoxDataInfo.BoxStateType.Unlocking)
			{
				return i;
		
			}
		}
		return -1;
	}


	/// <summary>
	/// 获取解锁中的那个宝箱数据，没宝箱返回null
	/// </summary>
	public BoxDataInfo GetUnlockingBoxDataInfo()
	{
		
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			if (boxColumnDatas [i].isExist &&boxColumnDatas[i].unlockState==BoxDataInfo.BoxStateType.Unlocking)
			{
				return boxColumnDatas[i];

			}
		}
		return null;
	}
	/// <summary>
	/// 获取已解锁完成的宝箱数据，没宝箱返回null
	/// </summary>
	public BoxDataInfo GetUnlocedBoxDataInfo()
	{

		// Finds the first occupied column whose countdown has finished (UnLocked), scanning from
		// index 0.
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			if (boxColumnDatas [i].isExist &&boxColumnDatas[i].unlockState==BoxDataInfo.BoxStateType.UnLocked)
			{
				return boxColumnDatas[i];

			}
		}
		return null;
	}


	public BoxDataInfo GetBoxDataInfo(int index)
	{
        // Logs every lookup; returns null only before InitBoxData, and an out-of-range index
        // throws.
        Debug.Log(index + "====boxindex");
        if (boxColumnDatas == null) return null;
		return boxColumnDatas [index];
	}

	/// <summary>
	/// 获取空的宝箱栏数据
	/// </summary>
	public BoxDataInfo GetEmptyBoxColumn()
	{
		
		// Takes the lowest-index column without a box, or null when all are occupied;
		// GetEmptyBoxColumnIndex makes the same choice but returns -1 instead.
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			if (!boxColumnDatas [i].isExist)
			{
				return boxColumnDatas[i];

			}
		}
		return null;
	}


	public int GetEmptyBoxColumnIndex()
	{
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			if (!boxColumnDatas [i].isExist)
			{

				return i;
			}
		}
		return -1;
	}


	public void UnlockedBoxColumn(int index)
	{
		UnlockedBoxColumn (boxColumnDatas [index]);
	}

	public void UnlockedBoxColumn(BoxDataInfo bd)
	{
		// A null entry is ignored without saving; otherwise the column is marked finished with
		// zero time left and every column is saved.
		if (bd == null)
			return;

		bd.unlockState = BoxDataInfo.BoxStateType.UnLocked;
		bd.leftTime = 0;
		SaveBoxColumnData ();
	}


	// 获取箱子列数据
	public BoxDataInfo[] Get_BoxDataInfos()
	{
		
		BoxDataInfo[] boxDataInfos=null;
		// Stored form is one 'ID|state|leftTime' entry per column joined by ')', for example
		// '2|1|300)0|0|0' for two columns.
		string boxDataInfo=ModulePrefs.GetString (key_BoxColumn,"");


		//第一次进来boxDataInfo=""
		if (string.IsNullOrEmpty(boxDataInfo))
		{
			// No saved data yields exactly four fresh columns; after that the column count comes
			// from the saved string.
			boxDataInfos = new BoxDataInfo[4];
			for (int i = 0; i < 4; i++)
			{
				boxDataInfos [i] = new BoxDataInfo ();
			}
		}
		else
		{
			// Splitting on ')' gives one part per saved column, since SaveBoxColumnData writes the
			// separator only between entries.
			string [] infos= boxDataInfo.Split (')');

			//箱子栏位置个数
			int boxColumnNum=infos.Length;
			boxDataInfos = new BoxDataInfo[boxColumnNum];

			for (int i = 0; i < infos.Length; i++)
			{
				BoxDataInfo boxDataInfo2 = new BoxDataInfo ();

				string[] perBoxDataInfo = infos[i].Split ('|');

				boxDataInfo2.boxID = int.Parse (perBoxDataInfo [0]);

				// State is stored as the enum's integer value, matching the cast in
				// SaveBoxColumnData.
				boxDataInfo2.unlockState=(BoxDataInfo.BoxStateType)int.Parse (perBoxDataInfo [1]);

				boxDataInfo2.leftTime = int.Parse (perBoxDataInfo [2]);

				boxDataInfos [i] = boxDataInfo2;
			}
		}

		return boxDataInfos;
	}



	/// <summary>
	/// 保存数据  宝箱ID|解锁状态|剩余时间|
	/// </summary>
	public void SaveBoxColumnData()
	{

		if (boxColumnDatas == null)
			return;
		
		StringBuilder stb1=new StringBuilder();
		for (int i = 0; i < boxColumnDatas.Length; i++)
		{
			StringBuilder stb2=new StringBuilder ();

			//宝箱ID|解锁状态(int)|剩余时间
			stb2.Append(boxColumnDatas[i].boxID).Append("|");
			stb2.Append((int)boxColumnDatas[i].unlockState).Append("|");
			stb2.Append(boxColumnDatas[i].leftTime);

			// No ')' after the last entry, so Get_BoxDataInfos does not see an extra empty part.
			if (i != boxColumnDatas.Length - 1)
			{
				stb2.Append(")");
			}
			stb1.Append(stb2.ToString());
		}
		ModulePrefs.SetString (key_BoxColumn, stb1.ToString());

	}



	//箱子开启表Sheet1：

	/// <summary>
	/// 传入宝箱ID获取宝箱ID对应的宝箱Excel
	/// </summary>
	public Box_Sheet1 GetBoxElementByID(int ID)
	{
        
		return ZS_Entity<LocalModels.LocalModelManager>
						.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(ID);
	}

	/// <summary>
	/// 获取该宝箱ID对应的所有等级宝箱
	/// </summary>
	public List<Box_Sheet1> GetBoxsElementByBoxID(int boxID)
	{
		// A box ID can appear in several rows, one per level, so every row with a matching ID is
		// collected in table order.
		List<Box_Sheet1> boxes=new List<Box_Sheet1>();
		IList<Box_Sheet1> ilist = ZS_Entity<LocalModels.LocalModelManager>
						.GetEntity().GetBox_Sheet1ModelInstance().GetAllElements();
		for (int i = 0; i < ilist.Count; i++)
		{
				if (ilist [i].ID == boxID)
				{
					boxes.Add (ilist [i]);
				}
		}				

		return boxes;
	}






    /// <summary>
    /// 获取该宝箱ID对应的所有等级宝箱
    /// </summary>
    public Box_Sheet1 GetBoxElementByBoxID(int boxID,int roleLvl=1)
    {
       
        IList<Box_Sheet1> ilist = ZS_Entity<LocalModels.LocalModelManager>
                        .GetEntity().GetBox_Sheet1ModelInstance().GetAllElements();
        for (int i = 0; i < ilist.Count; i++)
        {
            // Both ID and rolelvl must match; the first such row wins, null means none, and
            // roleLvl defaults to 1.
            if (ilist[i].ID == boxID&&ilist[i].rolelvl==roleLvl)
            {
                return ilist[i];
            }
        }

        return null;
    }




    /// <summary>
    /// 把箱子的奖励放到数据里去
    /// </summary>
    public void SaveBoxRewarData(List<BoxReward> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Each reward item ID is resolved through the Item_Award table to its award type and
			// roleID before being granted with its count.
			Item_Award item_award = GetItemByID (list[i].itemID);
			ViewTools.DoAward ((AwardType)item_award.type, list[i].num, item_award.roleID);

		}





	}


	/// <summary>
	/// 获取箱子里固定的奖励信息
	/// </summary>
	public BoxFixedRewardInfo[] GetBoxFixedRewarInfo(Box_Sheet1  bs)
	{
		// No fixed rewards when fixedRewardType is empty; otherwise the four '|' lists are read in
		// parallel, position i of each describing one fixed reward, and the count comes from
		// fixedRewardType.
		if (string.IsNullOrEmpty (bs.fixedRewardType))
			return null;
		
		string[] fixedRewardType = bs.fixedRewardType.Split('|');
		string[] fixedNum = bs.fixedNum.Split('|');
		string[] fixedRandID = bs.fixedRandID.Split('|');
		string[] fixedArrLimitUp = bs.fixedArrLimitUp.Split('|');

		int len=fixedRewardType.Length;

		BoxFixedRewardInfo[] boxFixedRewardInfos=new BoxFixedRewardInfo[len];
		for (int i = 0; i < len; i++)
		{
			boxFixedRewardInfos [i] = new BoxFixedRewardInfo ();
			boxFixedRewardInfos [i].type = (AwardType)int.Parse (fixedRewardType [i]);
			boxFixedRewardInfos [i].num = int.Parse (fixedNum [i]);
			boxFixedRewardInfos [i].randID = int.Parse (fixedRandID [i]);

			boxFixedRewardInfos [i].arrLimitUp = int.Parse (fixedArrLimitUp [i]);
		}

		return boxFixedRewardInfos;
	}


	/// <summary>
	/// 获取宝箱内的卡牌和金币
	/// </summary>
	public List<BoxReward> GetBoxReward(int boxID)
	{
		List<BoxReward> boxRewards=new List<BoxReward>();

       
        Box_Sheet1 box = GetBoxElementByID (boxID);
		//每个箱子都要获得一个金币
		BoxReward boxReward0 = new BoxReward ();
		boxReward0.itemID = 1;
		// Item 1 goes into every box; Random.Range with ints excludes the upper bound, so the +1
		// makes starMax reachable.
		boxReward0.num = UnityEngine.Random.Range (box.starMin, box.starMax+1);

		boxRewards.Add (boxReward0);

		//金币不进入卡牌随机数组里抽，所以要减去获得的数量, 不然金币会超出随机数总量
		int subCo=0;
		
 //箱子里固定的奖励
		BoxFixedRewardInfo[] fixedRewardInfo=GetBoxFixedRewarInfo(box);
        // For each fixed reward, its num is split into up to arrLimitUp stacks and each stack gets
        // a different item drawn from that entry's RandItemIDs row.
        if (fixedRewardInfo != null && fixedRewardInfo.Length>0)
        {
            for (int k = 0, fixrwardLen = fixedRewardInfo.Length; k < fixrwardLen; k++)
            {
                //先获取可以随机的个数
                var la2 = GetRandNum(fixedRewardInfo[k].num, fixedRewardInfo[k].arrLimitUp);

                //获取个数对应的可以从随机数组里随机的次数
                var mr_lr = GetRandItemIDsByID(fixedRewardInfo[k].randID);

                List<string> ltp1 = mr_lr.itemID.Split('|').ToList();
                List<string> ltp2 = mr_lr.p.Split('|').ToList();

                for (int i = 0, len = la2.Count; i < len; i++)
                {
                    //这种随机种类无可抽后面也都无可抽，这就不要执行循环了，省点效率
                    //（如果这里的装备种类都没了，但箱子里还是有多的装备奖励件数，就到下面随机数组里随机个数就好了）
                    if (ltp1.Count == 0)
                        break;

                    //固定奖励数量
                    BoxReward boxReward2 = new BoxReward();

                    int itemId = GetRandValue(ltp1.ToArray(), ltp2.ToArray());
                    int index = ltp1.IndexOf(itemId.ToString());
                    // Removing the drawn item and its weight from both lists keeps them aligned
                    // and stops the same item filling two stacks.
                    ltp1.RemoveAt(index);
                    ltp2.RemoveAt(index);

                    boxReward2.itemID = itemId;
                    boxReward2.num = la2[i];

                    boxRewards.Add(boxReward2);

                    // Only stacks actually handed out are added to subCo; stacks skipped once the
                    // items run out are not counted.
                    subCo += boxReward2.num;

                }
            }
        }
		


 		//随机数组里的奖励
		//后面随机数组里的所有奖励数 之和
		var list3 = GetRandNum(box.totalNum - subCo, box.arrLimitUp);

		// The totalNum left after the fixed stacks is split the same way over the box's own
		// rewardItemID row; for example totalNum 10 with fixed stacks summing to 3 leaves 7.
		RandItemIDs_Sheet1 ri=GetRandItemIDsByID(box.rewardItemID);
		//后面没有随机数组id，就不会有奖励了，不会抽橙卡，红卡
		if (ri != null)
		{
			
			List<string> vList = ri.itemID.Split('|').ToList();
			List<string> pList = ri.p.Split('|').ToList();
			for (int i = 0, len = list3.Count; i < len; i++)
			{
				if (vList.Count == 0)
					break;
				BoxReward boxReward = new BoxReward();

				int id = GetRandValue (vList.ToArray(), pList.ToArray());
				int index = vList.IndexOf (id.ToString() );
				vList.RemoveAt (index);
				pList.RemoveAt (index);

				boxReward.itemID = id;
				boxReward.num = list3[i];

				boxRewards.Add (boxReward);
			}
		}
		return boxRewards;
	}



	/// <summary>
	/// 把一定数量分成数组里的num个之和
	/// </summary>
	private List<int> GetRandNum(int num,int arrNum)
	{
		// Recursively splits num into at most arrNum positive parts that sum to num: each step
		// takes 1 up to the remaining total at random. Example num 5, arrNum 3: draw 2, leaving 3
		// over 2 parts; draw 3, leaving 0, giving [2, 3].
		List<int> returnList=new List<int> ();
		// Zero or negative totals, or no allowed parts, give an empty list.
		if (num <= 0)
		{
			return returnList;
		
		}

		if (arrNum <= 0)
			return returnList;

		int r;
		// With one part left r is the whole remainder, so the parts always sum to num.
		r =arrNum==1? num:UnityEngine.Random.Range(1, num+1);
		returnList.Add (r);
		int n1 = num - r;

		int n2 = arrNum - 1;

		if (n1 == 0)
		{


		}
		else if (n2 == 0)
		{
			
				
			
			returnList.Add (n1);
		}
		else
		{
			var l2=GetRandNum(n1,n2);

			returnList.AddRange (l2);
		}

		return returnList;

	}





	private int GetRandValue(string[] v,string[] p)
	{
		// v and p are parallel arrays of integer strings; each pair is parsed before the weighted
		// pick.
		int len = v.Length;

		int[] v1 = new int[len];
		int[] p1 = new int[len];

		for (int i = 0; i < len; i++)
		{
			v1 [i] = int.Parse (v [i]);
			p1 [i] = int.Parse (p [i]);
		}

		return GetRandValue (v1,p1);
	}




	/// <summary>
	/// 按概率数值随机取数组中的一个值
	/// </summary>
	/// <param name="v">数组</param>
	/// <param name="p">概率数值</param>
	private int GetRandValue(int[] v,int[] p)
	{

		// Weighted pick: with v {7, 9} and p {30, 70} the sum is 100, rand runs 0 to 99, values
		// below 30 give 7 and the rest give 9.
		int sum = p.Sum();
		int rand = UnityEngine.Random.Range(0, sum);
		int tmp = 0;

		for (int i = 0; i < p.Length; i++)
		{

			tmp += p[i];
			if (rand < tmp)
			{
				return v[i];

			}
		}
		return 0;
	}



	/// <summary>
	/// 获取箱子里随机奖励数组信息
	/// 宝箱随机数组ID表 RandItemIDs
	/// </summary>
	public RandItemIDs_Sheet1 GetRandItemIDsByID(int ID)
	{
		RandItemIDs_Sheet1 rand = ZS_Entity<LocalModels.LocalModelManager>
				.GetEntity ().GetRandItemIDs_Sheet1ModelInstance().GetElementById(ID);
		

		return rand;

	}




	//获取物品奖励表（类型，数量等）
	/// <summary>
	/// 传入物品ID，获取名字
	/// </summary>
	public string GetItemName(int ID)
	{
	//国际化

		int nameID= ZS_Entity<LocalModels.LocalModelManager>
						.GetEntity().GetItem_AwardModelInstance().GetElementById(ID).nameIndex;
		// The Item_Award row holds only a text index, which LanguageManager turns into localized
		// text.
		return LanguageManager.GetInfoByID(nameID);
	}


    public string GetItemIconName(int ID)
    {
        return ZS_Entity<LocalModels.LocalModelManager>
                        .GetEntity().GetItem_AwardModelInstance().GetElementById(ID).icon;
    }

    public LocalModels.Bean.Item_Award GetItemByID(int ID)
    {
        return ZS_Entity<LocalModels.LocalModelManager>
            .GetEntity().GetItem_AwardModelInstance().GetElementById(ID);
    }
}

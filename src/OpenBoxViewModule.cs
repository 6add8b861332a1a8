/*
 * Plays the chest-opening sequence and shows what it gave. Callers can prepare the static fields
 * before opening: rewards and boxIcon for a level box, or isSaveReward to skip saving. ViewOpen
 * resolves and saves the rewards, resets the counter, rebuilds the box tween, renders the 3D chest
 * into a texture and starts PlayBoxAnim, which reveals the first reward itself. Each later screen
 * tap runs OpeningBox to reveal the next reward. After the last one, a tap moves the box away and
 * ShowGetBoxs lays out a summary grid. A final tap closes the view and raises the close event, and
 * isShowingItem ignores taps while the grid is being built.
 */
using UnityEngine;
using System.Collections.Generic;
using ZhuShou;
using LocalModels.Bean;
using LocalModels;

public class OpenBoxViewModule : ZS_VIEW_INTERFACE, ZS_EVENT_EXECUTE
{
	private GameObject m_gameobject;
	private Dictionary<string, GameObject> m_gameobjectDic;
	private GameObject Box;
	private GameObject NumIcon;
	private UILabel boxNumLabel;

	private BoxDetailItem DetailItem;
	private GameObject ItemInfos;
	private UIGrid ItemGird;
	private BoxGetItem BoxItem;
	private UISprite OpenBox_Parts_Icon;
	private UILabel OpenBox_Parts_Detail_Num;
	/// <summary>
	/// Count of rewards revealed so far; the label shows itemNums minus this, the number still
	/// inside the chest.
	/// </summary>
	private int curShowitemIndex;
	private int itemNums = 2;
	private bool isShowAllItems;
	/// <summary>
	/// Static, so it is shared by every user of the view; ViewClose clears it.
	/// </summary>
	public static List<BoxReward> rewards = new List<BoxReward>();
	/// <summary>
	/// Setting it false makes the next ViewOpen neither fetch nor save rewards; ViewOpen and
	/// ViewClose both set it back to true, so it affects one opening only.
	/// </summary>
	public static bool isSaveReward = true;

	private Camera_RenderTex box_model;
	private UITexture BoxIcon;
	private GameObject shadow;
	private GameObject UIEffect_jieshuan;
	private TweenElement telement;
	private bool isShowingItem;
	/// <summary>
	/// When true, ViewOpen reads neither rewards nor the icon from the box tables, so the caller
	/// must set rewards and boxIcon beforehand.
	/// </summary>
	public static bool isLevelBox = false;
	public static string boxIcon = string.Empty;
	/// <summary>
	/// Summary items kept across openings; ShowGetBoxs hides them and only instantiates more when a
	/// chest gives more rewards than before.
	/// </summary>
	private List<BoxGetItem> listGetItems = new List<BoxGetItem>();
	private AudioSource ads;
	private UIAtlas Atlas_Common;
	private UIAtlas Atlas_Role;

	/// <summary>
	/// Looked up again on each access rather than cached.
	/// </summary>
	private BoxDataModule BoxDM
	{
		get
		{
			return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
		}
	}

	private GameDataModule GameDM
	{
		get
		{
			return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
		}
	}

	public void ViewDestory()
	{
	}

	public GameObject ViewInit()
	{
		m_gameobject = Object.Instantiate(LoadController.Load<GameObject>("GamePrefab/UIView/UIOpenBoxUIView"));
		m_gameobjectDic = ViewTools.collectAllGameObjects(m_gameobject);
		Box = m_gameobjectDic["Box"];
		NumIcon = m_gameobjectDic["NumIcon"];
		boxNumLabel = m_gameobjectDic["NumLabel"].GetComponent<UILabel>();
		DetailItem = m_gameobjectDic["Detail"].GetComponent<BoxDetailItem>();
		ItemInfos = m_gameobjectDic["ItemInfos"];
		UIEventListener.Get(m_gameobjectDic["ScreenButton"]).onClick = OnClickScreenButton;
		ItemGird = m_gameobjectDic["ItemGird"].GetComponent<UIGrid>();
		BoxItem = m_gameobjectDic["BoxItem"].GetComponent<BoxGetItem>();
		BoxItem.gameObject.SetActive(false);
		BoxIcon = m_gameobjectDic["BoxIcon"].GetComponent<UITexture>();
		OpenBox_Parts_Icon = m_gameobjectDic["OpenBox_Parts_Icon"].GetComponent<UISprite>();
		OpenBox_Parts_Detail_Num = m_gameobjectDic["OpenBox_Parts_Detail_Num"].GetComponent<UILabel>();
		shadow = m_gameobjectDic["shadow"];
		UIEffect_jieshuan = m_gameobjectDic["UIEffect_jieshuan"];

		return m_gameobject;
	}

	public void ViewOpen()
	{
		DetailItem.gameObject.SetActive(false);
		ItemInfos.gameObject.SetActive(false);
		isShowAllItems = false;
		if (isSaveReward)
		{
			if (!isLevelBox)
			{
				rewards = BoxDM.GetBoxReward(BoxDM.showBoxID);
			}
			// Saving also covers level boxes, whose caller-supplied rewards are saved unless
			// isSaveReward was cleared.
			BoxDM.SaveBoxRewarData(rewards);
		}
		isSaveReward = true;

		itemNums = rewards.Count;
		curShowitemIndex = 0;
		boxNumLabel.text = (itemNums - curShowitemIndex).ToString();
		NumIcon.SetActive(true);
		// Swaps the chest's tween for a fresh disabled copy with the same from, to, duration and
		// delay, set to play once. Destroy takes effect at the end of the frame, so the lookup
		// below can still find the old tween; both share the same from value.
		TweenPosition tp = Box.GetComponent<TweenPosition>();
		TweenPosition tps = Box.AddComponent<TweenPosition>();
		tps.from = tp.from;
		tps.to = tp.to;
		tps.duration = tp.duration;
		tps.style = UITweener.Style.Once;
		tps.delay = tp.delay;
		tps.enabled = false;
		Object.Destroy(tp);
		Box.transform.localPosition = Box.GetComponent<TweenPosition>().from;
		Box.SetActive(true);
		// The render-texture camera is created on the first opening and reused after that.
		if (box_model == null)
		{
			box_model = Camera_RenderTex.LoadRenderTex(m_gameobject.transform);
		}
		if (!isLevelBox)
		{
			Box_Sheet1 d = ZS_Entity<LocalModelManager>.GetEntity().GetBox_Sheet1ModelInstance().GetElementById(BoxDM.showBoxID);
			boxIcon = d.icon;
		}
		box_model.LoadBox(Camera_RenderTex.boxPath, boxIcon);
		BoxIcon.mainTexture = box_model.RenderTex;
		shadow.gameObject.SetActive(false);
		UIEffect_jieshuan.SetActive(false);
		isShowingItem = false;
		ZS_CorController.CoroutineInit(ZS_CoroutineType.Box, PlayBoxAnim());
		// Only box IDs 1, 2 and 3 have an opening sound; any other ID plays none.
		if (BoxDM.showBoxID == 1)
		{
			ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/gold_chest_open_01_sound", 1);
		}
		else if (BoxDM.showBoxID == 2)
		{
			ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/iron_chest_open_01_sound", 1);
		}
		else if (BoxDM.showBoxID == 3)
		{
			ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/wooden_chest_open_01_sound", 1);
		}
	}

	/// <summary>
	/// Resets the static inputs so the next opening behaves as a normal box unless a caller sets
	/// them again.
	/// </summary>
	public void ViewClose()
	{
		if (ads != null)
		{
			Object.Destroy(ads);
		}
		rewards.Clear();
		isSaveReward = true;
		isLevelBox = false;
	}

	public string GetName()
	{
		return ViewNames.OPENBOX_VIEW;
	}

	public void RegisterEvents(ZS_EVENT_MANAGER eventSystem)
	{
	}

	public void OperateEvent(ZS_EVENTDATA eventObject)
	{
		if (m_gameobject == null || !m_gameobject.activeSelf)
		{
			return;
		}
	}

	/// <summary>
	/// Plays the entrance animation and, after half a second, reveals the first reward by calling
	/// the tap handler with no object, then shows the shadow and effect.
	/// </summary>
	private System.Collections.IEnumerator PlayBoxAnim()
	{
		box_model.PlayAnim(BoxAnimType.Bron.ToString(), 1f);
		yield return new WaitForSeconds(0.5f);
		OnClickScreenButton(null);
		shadow.gameObject.SetActive(true);
		UIEffect_jieshuan.SetActive(true);
	}

	/// <summary>
	/// The tap has three states: ignored while the summary builds, closes the view once the summary
	/// is shown, and otherwise reveals the next reward.
	/// </summary>
	private void OnClickScreenButton(GameObject obj)
	{
		if (isShowingItem)
		{
			return;
		}
		if (isShowAllItems)
		{
			ZS_Entity<ZS_ViewSystemController>.GetEntity().CloseView(GetName());
			EventDispatcher.Instance.InvokeTrigger(EventNameList.On_CloseBoxView, (int)1);
		}
		else
		{
			// The reveal is restarted on each tap. curShowitemIndex advances before the first
			// yield, so a reveal cut short by a quick tap still counts.
			ZS_CorController.RemoveCoroutine(ZS_CoroutineType.OpenBox_Opening);
			ZS_CorController.CoroutineInit(ZS_CoroutineType.OpenBox_Opening, OpeningBox());
		}
	}
	private System.Collections.IEnumerator OpeningBox()
	{
		// All rewards shown: hide the detail card and play the chest's move tween, then build the
		// summary.
		if (curShowitemIndex >= itemNums)
		{
			DetailItem.gameObject.SetActive(false);
			NumIcon.SetActive(false);
			Box.GetComponent<TweenPosition>().enabled = true;
			Box.GetComponent<TweenPosition>().ResetToBeginning(false);
			ZS_CorController.CoroutineInit(ZS_CoroutineType.OpenBox_ShowItem, ShowGetBoxs());
		}
		else
		{
			BoxReward br = rewards[curShowitemIndex];
			SetIcon(DetailItem.icon, br.itemID);
			curShowitemIndex++;
			boxNumLabel.text = (itemNums - curShowitemIndex).ToString();
			DetailItem.gameObject.SetActive(true);
			DetailItem.GetComponent<TweenPosition>().enabled = true;
			DetailItem.GetComponent<TweenPosition>().ResetToBeginning(false);
			// The first reveal plays Open and later ones play Open2.
			box_model.PlayAnim(curShowitemIndex == 1 ? BoxAnimType.Open.ToString() : BoxAnimType.Open2.ToString(), 1f);
			SetDetailPartsState(false, false, false);
			telement = ViewTools.PlayTweenElement(telement, shadow.transform, TweentriggerType.NON, 0);
			// The item type picks a sound now and, half a second later, the detail panel; types
			// other than Role, Gold and Diamond get neither.
			Item_Award it = BoxDM.GetItemByID(br.itemID);
			switch (it.type)
			{
				case (int)ItemType.Role:
					ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/get_sound_card_comon_01", 1);
					break;
				case (int)ItemType.Gold:
					ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/get_sound_card_gold_01", 1);
					break;
				case (int)ItemType.Diamond:
					ZS_AudioController.Instantiate().PlayEffectAudio("PackFolder/Sound/get_sound_card_gems_01", 1);
					break;
			}
			yield return new WaitForSeconds(0.5f);
			switch (it.type)
			{
				case (int)ItemType.Role:
					DetailItem.part_process_sprite.fillAmount = 0;
					SetDetailPartsState(true, false, false);
					RoleDataElement role = ModuleManager.GetRoleDataModule().GetRoleAsID(it.roleID);
					if (role != null)
					{
						DetailItem.part_num_label.text = role.PieceNum.ToString();
						DetailItem.part_num_upgrade_label.text = "/" + role.roleData.pieceNum;
						DetailItem.part_arrow_obj.SetActive(role.PieceNum >= role.roleData.pieceNum);
						// Fill is the owned pieces over the pieces required, capped at 1, and 0
						// when none are required. The bar grows from the count before this reward:
						// owning 12 of 10 after +3 runs it from 0.9 to 1.
						float num = role.roleData.pieceNum > 0 ? (float)role.PieceNum / (float)role.roleData.pieceNum : 0;
						if (num > 1)
						{
							num = 1;
						}
						float startNum = (float)(role.PieceNum - br.num) / (float)role.roleData.pieceNum;
						if (startNum < 0) { startNum = 0; }
						ViewTools.ChangeFill(DetailItem.part_process_sprite, startNum, num, true, 0.5f, 0f);
						OpenBox_Parts_Detail_Num.text = "+" + br.num;
					}
					SetIcon(OpenBox_Parts_Icon, br.itemID);
					break;
				case (int)ItemType.Gold:
					SetDetailPartsState(false, false, true);
					DetailItem.star_label.text = br.num.ToString();
					break;
				case (int)ItemType.Diamond:
					SetDetailPartsState(false, true, false);
					DetailItem.diamon_label.text = br.num.ToString();
					break;
			}
			// After the last reward the chest's effects are turned off.
			if (curShowitemIndex >= itemNums)
			{
				box_model.SetEffectState(false, false, false);
			}
		}
	}

	private void SetDetailPartsState(bool parts, bool diamond, bool star)
	{
		DetailItem.OpenBox_Parts.SetActive(parts);
		DetailItem.OpenBox_Money_Diamond.SetActive(diamond);
		DetailItem.OpenBox_Money_Stars.SetActive(star);
	}

	/// <summary>
	/// Hides the old summary items, marks everything as shown and disables the UIGrid, so the grid
	/// does not reposition the hand-placed items. Items then appear 0.04 s apart. Taps are accepted
	/// again one frame after the last item.
	/// </summary>
	private System.Collections.IEnumerator ShowGetBoxs()
	{
		isShowingItem = true;
		for (int i = 0; i < listGetItems.Count; i++)
		{
			if (listGetItems[i] != null)
				listGetItems[i].gameObject.SetActive(false);
		}
		isShowAllItems = true;
		ItemInfos.SetActive(true);
		ItemGird.hideInactive = true;
		ItemGird.gameObject.SetActive(true);
		ItemGird.enabled = false;
		for (int i = 0; i < itemNums; i++)
		{
			yield return new WaitForSeconds(0.04f);
			if (i >= listGetItems.Count)
			{
				BoxGetItem get_item = Object.Instantiate(BoxItem);
				get_item.transform.SetParent(ItemGird.transform);
				get_item.transform.localScale = Vector3.one;
				listGetItems.Add(get_item);
			}
			BoxReward br = rewards[i];
			Item_Award it = BoxDM.GetItemByID(br.itemID);
			switch (it.type)
			{
				case (int)ItemType.Role:
					listGetItems[i].roleSLabel.text = "+" + br.num.ToString();
					listGetItems[i].roleSLabel.gameObject.SetActive(true);
					listGetItems[i].num.gameObject.SetActive(false);
					break;
				case (int)ItemType.Gold:
					listGetItems[i].num.text = "+" + br.num.ToString();
					listGetItems[i].num.gameObject.SetActive(true);
					listGetItems[i].roleSLabel.gameObject.SetActive(false);
					listGetItems[i].icon.spriteName = it.icon;
					break;
				default:
					listGetItems[i].num.text = "+" + br.num.ToString();
					listGetItems[i].icon.spriteName = it.icon;
					listGetItems[i].num.gameObject.SetActive(true);
					listGetItems[i].roleSLabel.gameObject.SetActive(false);
					break;
			}
			SetIcon(listGetItems[i].icon, br.itemID);
			listGetItems[i].gameObject.SetActive(true);
			// Four columns, 120 units apart: i = 5 is row 1 and column 1, placed at x = -60, y =
			// -120.
			int index_m = i / 4 + 1;
			int index_n = i % 4;
			listGetItems[i].transform.localPosition = new Vector3(-180 + index_n * 120, -120 * (index_m - 1), 0);
		}
		yield return null;
		isShowingItem = false;
	}

	/// <summary>
	/// Both atlases are cached from scene sprites on first use; the target always gets the role
	/// atlas and the sprite name that BoxDM gives for the item.
	/// </summary>
	private void SetIcon(UISprite target, int itemID)
	{
		if (Atlas_Common == null)
		{
			Atlas_Common = m_gameobjectDic["BG_Dark"].GetComponent<UISprite>().atlas;
		}
		if (Atlas_Role == null)
		{
			Atlas_Role = OpenBox_Parts_Icon.atlas;
		}
		target.atlas = Atlas_Role;
		target.spriteName = BoxDM.GetItemIconName(itemID);
	}
	private void InitListGetItems()
	{
		for (int i = 0, imax = listGetItems.Count; i < imax; ++i)
		{
			listGetItems[i].gameObject.SetActive(false);
		}
	}
}

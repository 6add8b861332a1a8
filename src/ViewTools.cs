/*
 * Static helpers tie the game's data modules, pooled effects and view controller to the interface.
 * Currency and reward changes go through DoConsumption, which DoAward calls for most reward types;
 * results are reported by event broadcasts and an optional callback. Views such as the prompt and
 * box screens receive their input through static fields set just before OpenView is called. The
 * label, alpha, fill and widget animations run as coroutines started through ZS_CorController;
 * alpha and fill keep per-sprite counters so that a newer request on the same sprite replaces the
 * older one.
 */
using UnityEngine;
using LocalModels;
using LocalModels.Bean;
using System.Collections.Generic;
using System;
using System.Collections;
using LitJson;

public class ViewTools {

	public const bool isTestInternetNotReach = false;
	/// <summary>
	/// Holds whatever Type SetFlyForType last stored, shared across all callers until it is
	/// overwritten.
	/// </summary>
	private static Type lastFlyForType;
	#region GameObject Tools
	//获取指定GameObject的所有Material
	public static List<Material> GetMaterialsByTargetEffect(GameObject gameObj)
	{
		// Reading Renderer.materials gives each renderer its own material instances, so edits to
		// the returned materials affect only this object; children that are inactive are skipped
		// by GetComponentsInChildren.
		List<Material> materails=new List<Material>();
		Renderer[] rds=gameObj.GetComponentsInChildren<Renderer>();
		for (int i=0;i<rds.Length;i++) {
			Material[] tempMats=rds[i].materials;
			for (int j=0;j<tempMats.Length;j++) {
				materails.Add(tempMats[j]);
			}
		}
		return materails;
	}
	
	public static Dictionary<string,GameObject> collectAllGameObjects(GameObject rootGameObject){
		Dictionary<string,GameObject> _objectMap = new Dictionary<string, GameObject> ();
		// Walks the tree depth first, parent before children; when names repeat, the object
		// visited last under that name wins.
		collectAllGameObject (_objectMap, rootGameObject);
		return _objectMap;
	}

	private static void collectAllGameObject(Dictionary<string,GameObject> objectMap, GameObject gameObject){
		if (objectMap.ContainsKey (gameObject.name)) {
			objectMap[gameObject.name]=gameObject;
		}else{
			objectMap.Add(gameObject.name,gameObject);
		}
		for (int i=0;i<gameObject.transform.childCount;i++) {
			collectAllGameObject(objectMap,gameObject.transform.GetChild(i).gameObject);
		}
	}
	
	public static void subscribeButtonEvent(GameObject gameObject,EventDelegate eventDelegate){
		// The UIButton must be on this object itself; children are not searched.
		UIButton button = gameObject.GetComponent<UIButton> ();
		button.onClick.Add(eventDelegate);
	}
	#endregion

	#region Props/GameObject Layer Tools
	public static void setGameObjectLayer(GameObject obj, string layer) {
		// Only descendants are changed; the object passed in keeps its own layer.
		foreach (Transform item in obj.transform) {
			item.gameObject.layer = LayerMask.NameToLayer(layer);
			setGameObjectLayer(item.gameObject, layer);
		}
	}
	#endregion

	#region Common
	/// <summary>
	///   发放奖励 ,扣除消费
	/// </summary>
	/// <param name="mValue">Value.</param>
	/// <param name="mType">Type.</param>
	/// <param name="mCallBack">Call back.</param>
	/// <param name="mSubType">Sub type.</param>
	public static void DoConsumption(int mValue, CurrencyType mType, Action<bool> mCallBack = null, int mSubType = 0 ) {
		// Sign convention: a positive mValue grants, a negative one spends. Example for diamonds:
		// 30 held, mValue -50 gives count -20, so nothing changes and the callback gets false;
		// mValue -20 gives 10, the change is applied and 10 is broadcast.
		bool isfinish = false;
		int count = 0;

		switch (mType) {
			// The stored star total is not changed in this method; the new total is broadcast with
			// RefreshViewUI.
			case CurrencyType.star:
				count = LocalDatabase.StarCount;
				count += mValue;
				isfinish = count>=0;
				if (isfinish) {
					ZS_Entity<ZS_EVENT_MANAGER>.GetEntity ().EventDistribute (new ZS_EVENTDATA (ZSEvents.RefreshViewUI, count));
				}
				break;
			case CurrencyType.Rolepiece:
				
				// Success is whatever the role module's piece consumption reports for role
				// mSubType.
				isfinish = ModuleManager.GetRoleDataModule().ConsumptionPiece (mSubType,mValue);
				break;
			// An unlocked role gets its configured pieceNum added; a locked role is unlocked
			// instead. mValue is ignored here, and the callback receives false for this branch.
			case CurrencyType.Role:
				RoleDataElement dataRole = ModuleManager.GetRoleDataModule ().GetRoleAsID (mSubType);
				if (dataRole.IsUnLock) {
					dataRole.AddPiece (dataRole.roleData.pieceNum);		
				} else {
					dataRole.DoUnlock_Role();
				}
				break;
			case CurrencyType.Diamonds:
			count = GetGameDataModule ().GetDiamond();
			count += mValue;
			isfinish = count >=0;
			if (isfinish) {
				// The delta is applied, not the computed total; count is only used for the check
				// and the broadcast.
				ViewTools.GetGameDataModule ().ChangeDiamond (mValue);

				ZS_Entity<ZS_EVENT_MANAGER>.GetEntity ().EventDistribute (new ZS_EVENTDATA (ZSEvents.RefreshDiamondViewUI, count));
			}
				break;
		}

		// The callback runs in every case, including types with no branch, where it receives
		// false.
		if (mCallBack != null) {
			mCallBack (isfinish);
		}
	}

	/// <summary>
	///   消费是否足够
	/// </summary>
	/// <param name="mType">Type.</param>
	/// <param name="mValue">Value.</param>
	/// <param name="mSubType">Sub type.</param>
	public static bool IsenoughConsumption(CurrencyType mType, int mValue, int mSubType = 0 ) {
		bool isfinish = false;
		int count=0;

		switch (mType) {
		case CurrencyType.star:
			count = LocalDatabase.StarCount;
			count += mValue;
			// As in DoConsumption, stars may reach zero: 10 held and -10 requested returns true.
			isfinish = count>=0;
			break;
		case CurrencyType.Rolepiece:

			// This is the same ConsumptionPiece call that DoConsumption uses to spend pieces.
			isfinish = ModuleManager.GetRoleDataModule().ConsumptionPiece (mSubType,mValue);
			break;

		}

		return isfinish;
	}
	

	/// <summary>
	///   发放奖励
	/// </summary>
	public static void DoAward(AwardType mType, int mValue, int mSubType=0) {
		// Each award is routed to the matching currency or data-module setter; types with no case
		// do nothing.
		switch (mType) {
		case AwardType.Star:
			ViewTools.DoConsumption (mValue, CurrencyType.star);
			break;
		case AwardType.Christmasmoney:
			ViewTools.DoConsumption (mValue, CurrencyType.Christmas);
			break;
		case AwardType.Rolepiece:
			ViewTools.DoConsumption (mValue,CurrencyType.Rolepiece, null, mSubType);
			break;
		case AwardType.Role:
			ViewTools.DoConsumption (mValue, CurrencyType.Role, null, mSubType);
			break;	
		case AwardType.Skin:
			// Skins are granted only by broadcasting the skin id in mValue; listeners of
			// DoRefreshBuyRoleSkin do the work.
			ZS_Entity<ZS_EVENT_MANAGER>.GetEntity ().EventDistribute (new ZS_EVENTDATA (ZSEvents.DoRefreshBuyRoleSkin, mValue));

			break;
		case AwardType.Diamonds:
			ViewTools.DoConsumption (mValue, CurrencyType.Diamonds);
			break;
		case AwardType.DoubleIntegral:
			ViewTools.GetGameDataModule ().SetDis_Rate (2);
			break;
		case AwardType.RemoveAD:
			ViewTools.GetGameDataModule ().RemoveADSucess ();
			break;
		case AwardType.Fatigue:
			ViewTools.GetGameDataModule ().SetFatiguePoint (mValue);
				break;
		case AwardType.Prop:
			// mSubType selects the prop through a cast to PropsDataModule.PropType; mValue goes to
			// SetPropCount unchanged.
			PropsDataModule.GetInstance.SetPropCount((PropsDataModule.PropType)mSubType, mValue);
			break;
		}
	}

	public static string AwardIcon(AwardType mType) {
		// Types without an icon, and any type not listed, yield an empty name.
		switch (mType) {
		case AwardType.Star:
			return "star2";
		case AwardType.Diamonds:
			return "jineng_zuanshi";
		case AwardType.Christmasmoney:
			return "";
		case AwardType.Skin:
			return "";
		case AwardType.Tailing:
			return "";
		case AwardType.Shield:
			return "";
		case AwardType.Rolepiece:
			return "jineng_suipian";
		}

		return string.Empty;
	}

    /// <summary>
    /// 根据奖励类型获取金币，钻石等资产图标
    /// </summary>
    /// <param name="mType"></param>
    /// <returns></returns>
    public static string currencyIcon(AwardType mType)
    {
        // Same mapping as AwardIcon except the star sprite name.
        switch (mType)
        {
            case AwardType.Star:
                return "Stars";
            case AwardType.Diamonds:
                return "jineng_zuanshi";
            case AwardType.Christmasmoney:
                return "";
            case AwardType.Skin:
                return "";
            case AwardType.Tailing:
                return "";
            case AwardType.Shield:
                return "";
            case AwardType.Rolepiece:
                return "jineng_suipian";
        }
        return string.Empty;
    }

	#endregion

	#region Common 常用工具类
	public static string GetAwardTypeName(AwardType type) {
		// The award table is keyed by the enum's integer value; a missing row gives an empty name.
		Reward_Award data = ZS_Entity<LocalModelManager>.GetEntity ().GetReward_AwardModelInstance ().GetElementById ((int)type);
		if (data != null)
			return LanguageManager.GetInfoByID (data.descIndex);
		else
			return string.Empty;
	}

	/// <summary>
	///   获取GameData模块
	/// </summary>
	public static GameDataModule GetGameDataModule() {
		return ZS_Entity<ZS_DataSystemController>.GetEntity ().GetDataModule<GameDataModule> (DataNames.GAME);
	}

	public static void SpawnStarEffect(string mEffectName, string mValue, Transform mPoint, Action<Transform> mCallBack = null) {
		// The effect is spawned from the pool under mPoint and keeps the position the pool gives
		// it.
		Transform geffect =  PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);;
		geffect.GetComponentInChildren<Animator>().Play ("JinBi");
		// The text is prefixed with an NGUI color tag, so the label shows mValue in that color.
		geffect.GetComponentInChildren<UILabel>().text = string.Format( "{0}{1}", "[ffffff]",mValue);

		if (mCallBack != null) {
			mCallBack (geffect);
		}
	}

	public static void SpawnStarEffectNon(string mEffectName, string mValue, Transform mPoint, Action<Transform> mCallBack = null) {
		// Differs from SpawnStarEffect only in the color tag and in resetting the effect to its
		// parent's origin.
		Transform geffect =  PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);;
		geffect.GetComponentInChildren<Animator>().Play ("JinBi");
		geffect.GetComponentInChildren<UILabel>().text = string.Format( "{0}{1}", "[ff2400]",mValue);

		geffect.localPosition = Vector3.zero;

		if (mCallBack != null) {
			mCallBack (geffect);
		}
	}

	public static void SpawnStarEffectSpriteName(string mEffectName, string mValue, Transform mPoint,string mSpriteName ,Action<Transform> mCallBack = null) {
		Transform geffect =  PoolManager.instance.poolEffect.DoSpawn(mEffectName, mPoint);;
		geffect.GetComponentInChildren<Animator>().Play ("JinBi");
		geffect.GetComponentInChildren<UILabel>().text = string.Format( "{0}{1}", "[10BF53FF]",mValue);

		geffect.localPosition = Vector3.zero;
		// The sprite swap is skipped when the effect has no UISprite.
		UISprite sp = geffect.GetComponentInChildren<UISprite> ();
		if(sp!=null)
		{
      		sp.spriteName = mSpriteName;
		}
		if (mCallBack != null) {
			mCallBack (geffect);
		}
	}

	/// <summary>
	/// Splits the template around mFieldFrom and colors the two sides and the inserted target.
	/// Example: "Get X now" with "X" and "5" gives "[656464FF]Get [-][FF4E00FF]5[-][656464FF]
	/// now[-]". mFieldFrom must occur in the template or mList[1] is out of range; an extra ';' or
	/// a second occurrence shifts segments, and only the first two are kept.
	/// </summary>
	public static string DoReplace (string mFieldReplace, string mFieldFrom, string mFieldTarget)
	{
		string fieldstr = mFieldReplace.Replace (mFieldFrom, ";");
		string[] mList = fieldstr.Split (new Char[]{ ';' });
		mList [0] = string.Format ("[656464FF]{0}[-]", mList [0]);
		mList [1] = string.Format ("[656464FF]{0}[-]", mList [1]);

		return string.Format ("{0}{1}{2}"
			, mList [0]
			, string.Format ("[FF4E00FF]{0}[-]", mFieldTarget)
			, mList [1]);
	}


		/// <summary>
		/// Same split and insert as DoReplace, with white tags on the surrounding text.
		/// </summary>
		public static string DoReplaceNoColor (string mFieldReplace, string mFieldFrom, string mFieldTarget)
		{
			string fieldstr = mFieldReplace.Replace (mFieldFrom, ";");
			string[] mList = fieldstr.Split (new Char[]{ ';' });
			mList [0] = string.Format ("[ffffff]{0}[-]", mList [0]);
			mList [1] = string.Format ("[ffffff]{0}[-]", mList [1]);

			return string.Format ("{0}{1}{2}"
				, mList [0]
				, string.Format ("[FF4E00FF]{0}[-]", mFieldTarget)
				, mList [1]);
		}



	public static void setGameObjectActive(GameObject obj,bool mActive){		
		// Skips SetActive when the state already matches, and ignores null.
		if (obj != null && obj.activeSelf != mActive) {
			obj.SetActive (mActive);
		}
	}

	public static void setGameObjectActive(Transform obj,bool mActive){
		if (obj != null && obj.gameObject.activeSelf != mActive) {
			obj.gameObject.SetActive (mActive);
		}
	}

	/// <summary>
	/// 无可用网络的提示。
	/// </summary>
	public static bool ShowConnectTips(){
		// Returns true when the device reports no reachable network, after showing the prompt;
		// callers can use it to stop before a network action.
		if (	UnityEngine.Application.internetReachability == NetworkReachability.NotReachable){
			//弹窗提醒：当前无可用网络连接
			ViewTools.ShowPromptText (LanguageManager.GetInfoByID(1184));
			return true;
		}
		return false;
	}

	public static void ShowPromptText(string text){
		// The view reads its text from this static field, so it is set before the view is opened.
		PromptViewModule.con = text;
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView (ViewNames.PromptUI);
	}

	/// <summary>
	/// Grows by one on every ShowSkin or ShowSkin13 call, so each spawned model sits further along
	/// z than the one before.
	/// </summary>
	private static int ShowSkinZ = 0;
	/// <summary>
	/// 跑图
	/// </summary>
	/// <returns>The skin.</returns>
	/// <param name="i">The index.</param>
	/// <param name="parent">Parent.</param>
	/// <param name="mAnimation">M animation.</param>
	public static Transform ShowSkin (int i, UITexture tex,Transform parent, string mAnimation = "idle")
	{
		ShowSkinZ ++;
		Transform gmin = PoolManager.instance.poolSkin.DoSpawn (string.Format("UI{0}",GetGameDataModule().GetGiftDataById(i).RoleModelName), i);
		// Example: i = 0 on the first call places the model at (0, -10, 10); i = 2 on the second
		// at (0, -30, 20).
		gmin.position = Vector3.down * 10 * (i + 1)+Vector3.forward*10*ShowSkinZ;
		// The model's camera renders into tex, so the UI shows the model through that texture.
		gmin.GetComponent<CameraRenderPic> ().SetTexture (tex, i);
		return gmin;
	}

	public static Transform ShowSkin13 (int i, UITexture tex,Transform parent, string mAnimation = "idle")
	{
		ShowSkinZ ++;
		// Always spawns the same model name; i only selects the pool slot, the height and the
		// texture index.
		Transform gmin = PoolManager.instance.poolSkin.DoSpawn ("UImainrole13", i);
		gmin.position = Vector3.down * 10 * (i + 1)+Vector3.forward*10*ShowSkinZ;
		gmin.GetComponent<CameraRenderPic> ().SetTexture (tex, i);
		return gmin;

    }

    /// <summary>
   /// 天梯道具图标
   /// </summary>
   /// <returns>The ladder prop icon.</returns>
   /// <param name="mType">M type.</param>
    public static string GetLadderTypeIcon(LadderReportType mType) {
		string mIcon = string.Empty;
		// Unknown report types give an empty sprite name.
		switch (mType) {
		case LadderReportType.Up:
			mIcon = "paihangUI_jianbiao";
			break;
		case LadderReportType.Stay:
			mIcon = "paihangUI_jianbiao2";
			break;
		case LadderReportType.Down:
			mIcon = "paihangUI_jianbiao_2";
			break;
		}

		return mIcon;
	}

	public static Transform ShowBox(UITexture tex,Transform parent, int boxID,Camera_RenderTex cr)
	{
		// The box table row's icon field names the model to load.
		string boxModel=	ZS_Entity < LocalModels.LocalModelManager >.GetEntity ().GetBox_Sheet1ModelInstance ().GetElementById (boxID).icon;
		cr.LoadBox (Camera_RenderTex.boxPath, boxModel);
   		// The texture is assigned after LoadBox so it shows the camera's render texture for the
   		// new model.
   		tex.mainTexture = cr.RenderTex;
		return cr.transform;
	}
	#endregion

	#region 类型切换
	public static string GetLadderNum(int mValue) {
		string mIcon = string.Empty;
		// Values 1 to 10 map to Roman numeral glyphs; anything else gives an empty string.
		switch (mValue) {
		case 1:
			mIcon = "Ⅰ";
			break;
		case 2:
			mIcon = "Ⅱ";
			break;
		case 3:
			mIcon = "Ⅲ";
			break;
		case 4:
			mIcon = "Ⅳ";
			break;
		case 5:
			mIcon = "Ⅴ";
			break;
		case 6:
			mIcon = "Ⅵ";
			break;
		case 7:
			mIcon = "Ⅶ";
			break;
		case 8:
			mIcon = "Ⅷ";
			break;
		case 9:
			mIcon = "Ⅸ";
			break;
		case 10:
			mIcon = "Ⅹ";
			break;
		}

		return mIcon;
	}
	#endregion

	#region 速度飞行
	public static void SetFlyForType(Type type){
		lastFlyForType = type;
	}

	public static Type GetLastFlyForType(){
		return lastFlyForType;
	}
	public static void CreateFlyEffect(Vector3 start,Vector3 end,FlyEffType type,FlyEffNumType numType = FlyEffNumType.Normal){
			// Each call loads and clones a fresh prefab from Resources; types without a case
			// create nothing.
			switch (type){
			case FlyEffType.Star:
				CloneAndFlyEffect flyEff = CloneObj<CloneAndFlyEffect>("GamePrefab/GameEffect/Effect_FlyStars");
				// numType is passed as its integer value.
				flyEff.Load (start,end,(int)numType,type);
				break;
			case FlyEffType.Diamon:
				CloneAndFlyEffect flyEff1 = CloneObj<CloneAndFlyEffect>("GamePrefab/GameEffect/Effect_FlyDiamonds");
				flyEff1.Load (start,end,(int)numType,type);
				break;
		}
	}
	public static T CloneObj<T>(string path) where T:UnityEngine.Object{
		// A missing resource makes Instantiate fail, since source is then null.
		T source = Resources.Load<T>(path);
		T clone = GameObject.Instantiate<T> (source);
		return clone;
	}

	#endregion

	#region 动态数值改变

	/// <summary>
	/// 根据两个数值改变Label的显示,以内部指定的时间增加UI(注：需要显示的数值必须是int 类型)
	/// </summary>
	/// <param name="label">Label.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>

	public static void ShowChangeProcess(UILabel label,float start,float end,float time = 1,float delayTime=1){
		if (label == null) {
			return;
		}
		// Does nothing for a null label; the count starts after delayTime seconds.
		ZS_CorController.CoroutineInit(ZS_CoroutineType.ShowChangeProcee,ShowProcess(label,start,end,time,delayTime));
	}

	static IEnumerator ShowProcess(UILabel label,float start,float end,float time,float delayTime){
		yield return new WaitForSeconds (delayTime);
		float process = 0;
		while (true) {
			process+=Time.deltaTime;
			float p = process/time;
			// Lerp clamps p to 1, so the last frame shows end exactly. Example: 0 to 100 over 1
			// second shows 50 about half a second in; values are truncated toward zero.
			label.text = ((int)Mathf.Lerp(start,end,p)).ToString();
			if(p>=1){
				break;
			}
			yield return null;
		}
	}
	#endregion

	#region 表演动画
	public static TweenElement PlayTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType = TweentriggerType.NON, int mGroup=0)
	{
		// Setting mFrom to null only clears the local copy; callers must store the returned
		// element in place of the old one.
		if (mFrom != null) {
			mFrom.DoClear ();
			mFrom = null;
		}
		return new TweenElement (mMain,mType,mGroup);
	}
	public static TweenElement ResetTweenElement(TweenElement mFrom,Transform mMain, TweentriggerType mType,int mGroup=0){
		if (mFrom != null) {
			mFrom.DoClear ();
			mFrom =null;
		}
		// Same as PlayTweenElement but builds the new element through the constructor that takes a
		// flag, passed as true.
		return new TweenElement (mMain,mType,true,mGroup);
	}
	public static TweenElement ClearTweenElement(TweenElement mFrom, Transform mMain, TweentriggerType mType,int mGroup =0){
		if (mFrom != null) {
			// Returns whatever DoClear gives back for this type and group; null when there is
			// nothing to clear.
			return mFrom.DoClear(mType,mGroup);
		} else {
			return null;
		}
	}
	public static TweenElement PlayTweenElement_Once(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup=0)
	{
		// Reuses an existing element instead of clearing and rebuilding it, so only a null mFrom
		// creates a new element.
		if (mFrom != null) {
			mFrom.PlayAsType (mType,mGroup);
			return mFrom;
		} else {
			return new TweenElement (mMain,mType,mGroup);
		}
	}

	public static TweenElement PlayForwardAsType(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup=0)
	{
		if (mFrom != null) {
			mFrom.PlayForwardAsType (mType,mGroup);
			return mFrom;
		} else {
			return new TweenElement (mMain,mType,TweenElementInitType.PlayForward,mGroup);
		}
	}

	public static TweenElement StopTween(TweenElement mFrom, Transform mMain, TweentriggerType mType, int mGroup=0)
	{
		if (mFrom != null) {
			mFrom.StopTween (mType,mGroup);
			return mFrom;
		} else {
			return new TweenElement (mMain,mType,TweenElementInitType.Stop,mGroup);
		}
	}

	#endregion

	//添加按钮点击
	public static void SetBtnFun(GameObject go,Action<object> ac,object obj = null)
	{
		// Assigning onClick replaces any handler set earlier on this object; obj is captured at
		// call time and passed on each click.
		UIEventListener.Get (go).onClick = (GameObject g)=>{
			if(ac != null)
			{
				ac(obj);
			}
		};
	}

	#region Sprite Alpa 渐变动画
	/// <summary>
	/// Counts the alpha requests still pending per sprite so that only one loop keeps driving a
	/// sprite. Entries are never removed and stay at zero after finishing.
	/// </summary>
	private static Dictionary<UISprite,int> changeAlphaSpriteDic = new Dictionary<UISprite, int>();
	public static void ChangeAlpha(UISprite sp,float start,float end,bool isRestart=true,float time =1,float delay = 0){
		if (sp == null) {
			return;
		}
		// With isRestart false, the fade starts from the sprite's current alpha and is skipped
		// when already at end.
		if (!isRestart) {
			if(sp.alpha == end){
				return;
			}
			start = sp.alpha;
		}
		if (changeAlphaSpriteDic.ContainsKey (sp)) {
			changeAlphaSpriteDic[sp]+=1;
		} else {
			changeAlphaSpriteDic[sp] = 1;
		}
		ZS_CorController.CoroutineInit(ZS_CoroutineType.ChangeAlphaProcess,ChangeAlphaProcess(sp,start,end,time,delay));
	}
	static IEnumerator ChangeAlphaProcess(UISprite sp,float start,float end,float time,float delayTime){
		yield return new WaitForSeconds (delayTime);
		float process = 0;
		while (true) {
			if (changeAlphaSpriteDic.ContainsKey (sp)) {
				// A loop that finds more than one pending request gives up its place by
				// decrementing and stopping. Example: request A sets the count to 1, request B
				// raises it to 2; the first loop to see 2 drops it to 1 and stops, and the
				// survivor finishes and brings it to 0.
				if(changeAlphaSpriteDic[sp]>1){
					changeAlphaSpriteDic[sp]-=1;
					yield break;
				}
			}
			process+=Time.deltaTime;
			float p = process/time;
			// Lerp clamps p, so the last step lands exactly on end.
			sp.alpha = Mathf.Lerp(start,end,p);
			if(p>=1){
				break;
			}
			yield return null;
		}
		if (changeAlphaSpriteDic.ContainsKey (sp)) {
			changeAlphaSpriteDic[sp]-=1;
		}
	}
	#endregion

	#region Sprite Fill渐变动画
	/// <summary>
	/// Per-sprite request counter for fill animations, used the same way as the alpha counter.
	/// </summary>
	private static Dictionary<UISprite,int> changeFillSpriteDic = new Dictionary<UISprite, int>();
	public static void ChangeFill(UISprite sp,float start,float end,bool isRestart=true,float time =1,float delay = 0){
		if (sp == null) {
			return;
		}
		// With isRestart false, the fill starts from the current fillAmount and is skipped when
		// already at end.
		if (!isRestart) {
			if(sp.fillAmount == end){
				return;
			}
			start = sp.fillAmount;
		}
		if (changeFillSpriteDic.ContainsKey (sp)) {
			changeFillSpriteDic[sp]+=1;
		} else {
			changeFillSpriteDic[sp] = 1;
		}
		ZS_CorController.CoroutineInit(ZS_CoroutineType.ChangeFillProcess,ChangeFillProcess(sp,start,end,time,delay));
	}
	static IEnumerator ChangeFillProcess(UISprite sp,float start,float end,float time,float delayTime){
		yield return new WaitForSeconds (delayTime);
		float process = 0;
		while (true) {
			if (changeFillSpriteDic.ContainsKey (sp)) {
				// Same rule as for alpha: a loop seeing more than one pending request steps aside.
				if(changeFillSpriteDic[sp]>1){
					changeFillSpriteDic[sp]-=1;
					yield break;
				}
			}

			process+=Time.deltaTime;
			float p = process/time;
			sp.fillAmount = Mathf.Lerp(start,end,p);
			if(p>=1){
				break;
			}
			yield return null;
		}
		if (changeFillSpriteDic.ContainsKey (sp)) {
			changeFillSpriteDic[sp]-=1;
		}
	}
	#endregion

	#region Widget尺寸渐变
	public static void ChangeWidget(UIWidget wg,Vector2 start,Vector2 end,bool isRestart = true,float time=1,float delay = 0){
		if (wg == null) {
			return;
		}
		// With isRestart false, the call is skipped only when the size already equals end;
		// otherwise start is still the given value, not the current size.
		if (!isRestart) {
			if(wg.width == (int)(end.x)&&wg.height == (int)(end.y)){
				return;
			}
		}
		ZS_CorController.CoroutineInit(ZS_CoroutineType.ChangeAlphaProcess,ChangeWidgetProcess(wg,start,end,time,delay));
	}
	/// <summary>
	/// There is no per-widget counter, so overlapping calls on one widget each keep writing its
	/// size until they finish.
	/// </summary>
	static IEnumerator ChangeWidgetProcess(UIWidget wg,Vector2 start,Vector2 end,float time ,float delay){
		yield return new WaitForSeconds (delay);
		float process = 0;
		while (true) {
			process +=Time.deltaTime;
			float p = process/time;
			float x = Mathf.Lerp(start.x,end.x,p);
			float y = Mathf.Lerp(start.y,end.y,p);
			// Sizes are truncated to whole pixels each frame.
			wg.width = (int)x;
			wg.height = (int)y;
			if(p>=1){
				break;
			}
			yield return null;
		}
	}
	#endregion

	#region 获取宝箱
	public static string boxWindowText;
	public static void OpenBoxWindUI(string text){
		// The box window reads its text from this static field, so it is set before the view
		// opens.
		boxWindowText = text;
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView("UIBoxWindowView");
	}
	#endregion

	#region 天梯副本
	public static string GetLadderThInfo(int mIndex)
	{
		// 1, 2 and 3 get "st", "nd" and "rd"; every other index gets "th".
		if(mIndex == 1)
		{
			return "st";
		}
		if(mIndex == 2)
		{
			return "nd";
		}
		if(mIndex == 3)
		{
			return "rd";
		}
		return "th";
	}

	public static void Tips_StarLadder(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo)
	{
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().GetViewModule<WarningViewModule> ("WarningViewModule").TipsStartLadder (mLadder,mFrom, mTo, "UIEffect_StartGameLadder");
	}

	public static void Tips_StarLadder2(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo)
	{
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().GetViewModule<WarningViewModule> ("WarningViewModule").TipsStartLadder (mLadder,mFrom, mTo, "UIEffect_StartGameLadder2");
	}

    public static void Tips_StarLadder_Effect(Ladder_Ladder mLadder, Vector3 mFrom, Vector3 mTo, string mEffectName)
    {
        ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").TipsStartLadder(mLadder, mFrom, mTo, mEffectName);
    }

    public static Transform Tips_NormalTxt(string mInfo, bool mAutoClose = true)
    {
        return ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").Tips_NormalTxt(mInfo, mAutoClose);
	}

    public static Transform Tips_NormalTxt_Effect1(string mInfo)
    {
        return ZS_Entity<ZS_ViewSystemController>.GetEntity().GetViewModule<WarningViewModule>("WarningViewModule").UIEffect_TxtTips_Effect1(mInfo);
    }

    public static void Ladder_TaskStep(string mField, int mBoard, float mCanClickDelay, Action<bool> callBack)
	{
		// The button sound is played before the step prompt is shown.
		ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/Dush_button_2", 1f);
		ZS_Entity<ZS_ViewSystemController>.GetEntity ().GetViewModule<WarningViewModule> ("WarningViewModule").Ladder_TaskStep (mField,mBoard,mCanClickDelay, callBack);
	}
	#endregion

	#region 积分副本
	//初始化宝箱数据
	public static void SaveBoxData(int boxID){
		BoxDataModule model = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
		// The same reward list is handed to the box view and saved through the box module.
		List<BoxReward> rewards = model.GetBoxReward (boxID);
		OpenBoxViewModule.rewards = rewards;
		model.SaveBoxRewarData (rewards);
	}

	//打开开宝箱界面
	public static void OpenBoxView(bool isSaveData,int boxID){
		// The save flag and box id are placed on the view module and data module before the view
		// opens, since the view reads them from there.
		OpenBoxViewModule.isSaveReward = isSaveData;
		BoxDataModule model = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
		model.showBoxID = boxID;
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
	}

	//打开开宝箱界面，自定义图标，奖励
	public static void OpenLevelBoxView(List<BoxReward> rw, string boxIcon = "baoxiang_4",bool isSaveData = false){
		// Marks the view as a level box and supplies the icon and rewards directly, bypassing the
		// box table lookup.
		OpenBoxViewModule.isSaveReward = isSaveData;
		OpenBoxViewModule.isLevelBox = true;
		OpenBoxViewModule.boxIcon = boxIcon;
		OpenBoxViewModule.rewards = rw;
		ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.OPENBOX_VIEW);
	}
	#endregion
	#region 首页限时特惠礼包
	public static bool ShowToolsGift(){
		// The gift view opens only when the homepage gift module allows it, and the result tells
		// the caller whether it did.
		bool isCanShow = ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<HomepageGiftDataModule>(DataNames.HomepageGift).IsCanShowToolsGift();
		if (isCanShow)
		{
			ZS_Entity<ZS_ViewSystemController>.GetEntity().OpenView(ViewNames.SaleToolsViewModule);
		}
		return isCanShow;
	}
	#endregion
	#region 日常任务
	#endregion

	#region UI格式转化
	public static bool IsNormalSpeed()
	{
		return ZSController.IsNormalSpeed ();
	}

	public static bool PropsAccord(PropsDataModule.PropType propType, BuffType buffType)
	{
		// JumpCannon3 pairs with the sprint buff, not a buff of its own name; unlisted props match
		// nothing.
		switch (propType) {
		case PropsDataModule.PropType.JumpCannon1:
			return buffType == BuffType.JumpCannon1;
		case PropsDataModule.PropType.JumpCannon3:
			return buffType == BuffType.sprint;
		case PropsDataModule.PropType.SlowTime:
			return buffType == BuffType.SlowTime;
		default:
			return false;
		}
	}

	public static int GetAddPropOnVideo(PropsDataModule.PropType propType)
	{
		// Prop count granted for watching a video; unlisted types give 0.
		switch (propType) {
		case PropsDataModule.PropType.Shield:
			return 1;
		case PropsDataModule.PropType.NewCannon:
			return 2;
		case PropsDataModule.PropType.BuffLine:
			return 1;
		case PropsDataModule.PropType.JumpCannon1:
			return 2;
		case PropsDataModule.PropType.JumpCannon3:
			return 1;
		case PropsDataModule.PropType.SlowTime:
			return 2;
		}
		return 0;
	}

	public static string GetPropName(PropsDataModule.PropType propType)
	{
		// Each prop name comes from the language table; unlisted types give an empty string.
		switch (propType) {
		case PropsDataModule.PropType.Shield:
			return LanguageManager.GetInfoByID(1203);
		case PropsDataModule.PropType.NewCannon:
			return LanguageManager.GetInfoByID(1205);
		case PropsDataModule.PropType.BuffLine:
			return LanguageManager.GetInfoByID(1207);
		case PropsDataModule.PropType.JumpCannon1:
			return LanguageManager.GetInfoByID(1209);
		case PropsDataModule.PropType.JumpCannon3:
			return LanguageManager.GetInfoByID(1211);
		case PropsDataModule.PropType.SlowTime:
			return LanguageManager.GetInfoByID(1213);
		}
		return string.Empty;
	}

	public static string GetPropIconName(PropsDataModule.PropType propType)
	{
		switch (propType) {
		case PropsDataModule.PropType.Shield:
			return "jineng_dun";
		case PropsDataModule.PropType.NewCannon:
			return "jineng_pao";
		case PropsDataModule.PropType.BuffLine:
			return "jineng_fuzhuxian";
		case PropsDataModule.PropType.JumpCannon1:
			return "jineng_congchi";
		case PropsDataModule.PropType.JumpCannon3:
			return "jineng_cong";
		case PropsDataModule.PropType.SlowTime:
			return "jineng_man";
		}
		return string.Empty;
	}
#endregion
	public static void ShowSalePopUI(){

	}
}

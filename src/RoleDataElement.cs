/*
 * Tracks one role's progression: its star level, collected pieces, unlock flag, four normal skill
 * slots and an optional special skill. The constructor loads the role's config row and restores
 * the saved star and skill levels, using the row's defaults when nothing is saved. It then derives
 * the per-star skill caps through DeployStar and the current skill values through
 * DeploySkillAttrValue, and each of those reads fields set just before it. AddPiece, DoUnlock,
 * DoStarUp and UpNormalSkill write changes straight back to saved preferences and raise events
 * keyed by role ID so listeners can refresh. NormalSkillElement pairs one normal skill template
 * with a level and maps that level to a value.
 */
using System.Collections.Generic;
using UnityEngine;
using LocalModels;
using LocalModels.Bean;

public class RoleDataElement
{
	/// <summary>
	/// Config row for this role; its ID is part of every saved key this class reads or writes.
	/// </summary>
	public Role_Role roleData;

	/// <summary>
	/// Current star level; together with roleType it selects the level-up row in GetLevelUpData.
	/// </summary>
	public int attr_Star;
	public Role_LevelUP levelUpData;
	/// <summary>
	/// Each numbered group describes one skill slot: the value at the current level, the current
	/// level, the cap allowed at this star, and the overall cap used by GetNextSkillValue.
	/// </summary>
	public float attr_SkillValues_1 = 0f;
	public int attr_SkillNormal_1 = 0;
	public int attr_CurrHighest_1 = 0;
	public int attr_Highest_1 = 0;
	public int attr_skillNeed_1 = 0;

	public float attr_SkillValues_2 = 0f;
	public int attr_SkillNormal_2 = 0;
	public int attr_CurrHighest_2 = 0;
	public int attr_Highest_2 = 0;
	public int attr_skillNeed_2 = 0;

	public float attr_SkillValues_3 = 0f;
	public int attr_SkillNormal_3 = 0;
	public int attr_CurrHighest_3 = 0;
	public int attr_Highest_3 = 0;
	public int attr_skillNeed_3 = 0;

	public float attr_SkillValues_4 = 0f;
	public int attr_SkillNormal_4 = 0;
	public int attr_CurrHighest_4 = 0;
	public int attr_Highest_4 = 0;
	public int attr_skillNeed_4 = 0;

	public Role_skill_Normal skill_n1;
	public Role_skill_Normal skill_n2;
	public Role_skill_Normal skill_n3;
	public Role_skill_Normal skill_n4;
	public Role_skill_Special skill_Special;
	/// <summary>
	/// Only a cache, overwritten on every PieceNum read; the saved value is the real count.
	/// </summary>
	int pieceNum = 0;

	/// <summary>
	/// Keyed by skill template ID, so a rebuild overwrites entries instead of adding duplicates.
	/// </summary>
	public Dictionary<int, NormalSkillElement> dicNoraml = new Dictionary<int, NormalSkillElement>();

	public RoleDataElement(Role_Role mRole)
	{
		roleData = mRole;
		// Roles unlocked by default get their flag saved on first construction; the IsUnLock check
		// skips the write when the flag is already set.
		if(roleData.defaultUnlocking == 1 && !IsUnLock){
			SetIsUnLock (true);
		}
		// Key is built as "Prefs_RoleAttr_Star_" plus the ID, e.g. "Prefs_RoleAttr_Star_7" for ID
		// 7.
		attr_Star = PlayerPrefs.GetInt(string.Format("{0}_{1}","Prefs_RoleAttr_Star",roleData.ID),roleData.starDefault);
		// Must run after attr_Star is loaded, because the level-up row is chosen by star.
		DeployStar ();

		// Expects at least four semicolon-separated numeric IDs; fewer throws
		// IndexOutOfRangeException and non-numeric text throws FormatException.
		var nomarlIDList = roleData.skillNormal_ID.Split(';');
		skill_n1 = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_NormalModelInstance ().GetElementById (int.Parse(nomarlIDList[0]));
		skill_n2 = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_NormalModelInstance ().GetElementById (int.Parse(nomarlIDList[1]));
		skill_n3 = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_NormalModelInstance ().GetElementById (int.Parse(nomarlIDList[2]));
		skill_n4 = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_NormalModelInstance ().GetElementById (int.Parse(nomarlIDList[3]));
		var normalLevelList = roleData.skillNormal_DefLevel.Split(';');
		attr_SkillNormal_1 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}","Prefs_RoleAttr_SkillNormal",roleData.ID,1),int.Parse(normalLevelList[0]));
		attr_SkillNormal_2 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}","Prefs_RoleAttr_SkillNormal",roleData.ID,2),int.Parse(normalLevelList[1]));
		attr_SkillNormal_3 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}","Prefs_RoleAttr_SkillNormal",roleData.ID,3),int.Parse(normalLevelList[2]));
		attr_SkillNormal_4 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}","Prefs_RoleAttr_SkillNormal",roleData.ID,4),int.Parse(normalLevelList[3]));
		// Needs skill_n1 to skill_n4 and the four levels set above.
		DeploySkillAttrValue ();

		// A value of zero or below means no special skill, and skill_Special stays null.
		if (roleData.skillSpecial > 0) {
			skill_Special = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_SpecialModelInstance ().GetElementById (roleData.skillSpecial);
		}
	}

	public int PieceNum{
		get{
			// Read fresh on every access so writes made elsewhere are seen.
			pieceNum = PlayerPrefs.GetInt (string.Format ("{0}_{1}","Prefs_RoleAttr_Piece",roleData.ID),0);
			return pieceNum;
		}
	}

	public void SetPieceNum(int mValue){
		PlayerPrefs.SetInt (string.Format ("{0}_{1}", "Prefs_RoleAttr_Piece", roleData.ID), mValue);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece,roleData.ID);
	}

	public bool canLevelUp{
		// Cost comes from the current star's row, i.e. the price of the next star.
		get{ return attr_Star < roleData.starMax && PieceNum >= levelUpData.pieceNum;}
	}
	public bool canUnlock{
		get{ return !IsUnLock && PieceNum >= roleData.pieceNum ; }
	}
	public bool IsUnLock{
		get{ return ModulePrefs.GetBool(string.Format("{0}{1}","Prefs_RoleUnlocked_",roleData.ID), false); }
	}
	public void SetIsUnLock(bool mValue){
		ModulePrefs.SetBool (string.Format ("{0}{1}", "Prefs_RoleUnlocked_", roleData.ID), mValue);
	}

	public bool IsMaxStar{
		get{ return attr_Star >= roleData.starMax; }
	}

	public bool IsunLock_skillSpecial{
		// An unlock star of 0 means no special skill unlock; with 3, this is true at star 3 and
		// above.
		get{ return attr_Star >= roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star!=0; }
	}

	public bool IsNewSkillStar{
		// Unlike IsunLock_skillSpecial, true only at exactly the unlock star.
		get{ return attr_Star == roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star!=0; }
	}

	void DeployStar(){
		// If no row matches, GetLevelUpData returns null and the Split below throws
		// NullReferenceException.
		levelUpData = GetLevelUpData ();
		// Per-star caps feed NormalSkillCanUp; the overall caps below feed GetNextSkillValue.
		var highestList = levelUpData.skill_CurrHighest.Split(';');
		attr_CurrHighest_1 = int.Parse(highestList[0]);
		attr_CurrHighest_2 = int.Parse(highestList[1]);
		attr_CurrHighest_3 = int.Parse(highestList[2]);
		attr_CurrHighest_4 = int.Parse(highestList[3]);
		var maxList = levelUpData.skill_Highest.Split(';');
		attr_Highest_1 = int.Parse(maxList[0]);
		attr_Highest_2 = int.Parse(maxList[1]);
		attr_Highest_3 = int.Parse(maxList[2]);
		attr_Highest_4 = int.Parse(maxList[3]);
	}
	void DeploySkillAttrValue(){
		// Level 0 gives 0; level n reads entry n-1, clamped to the list: with "10;20;30" and level
		// 5, index Clamp(4,0,2)=2 gives 30.
		attr_SkillValues_1 = attr_SkillNormal_1 == 0 ? 0f : skill_n1.skillValue.ListStringToFloat (';') [Mathf.Clamp (attr_SkillNormal_1 - 1,0,skill_n1.skillValue.ListStringToFloat (';').Count-1)];
		attr_SkillValues_2 = attr_SkillNormal_2 == 0 ? 0f : skill_n2.skillValue.ListStringToFloat (';') [Mathf.Clamp (attr_SkillNormal_2 - 1,0,skill_n2.skillValue.ListStringToFloat (';').Count-1)];
		attr_SkillValues_3 = attr_SkillNormal_3 == 0 ? 0f : skill_n3.skillValue.ListStringToFloat (';') [Mathf.Clamp (attr_SkillNormal_3 - 1,0,skill_n3.skillValue.ListStringToFloat (';').Count-1)];
		attr_SkillValues_4 = attr_SkillNormal_4 == 0 ? 0f : skill_n4.skillValue.ListStringToFloat (';') [Mathf.Clamp (attr_SkillNormal_4 - 1,0,skill_n4.skillValue.ListStringToFloat (';').Count-1)];

		// Rebuilds the dictionary from the same saved keys and defaults the constructor uses, so
		// it picks up levels saved just before this call.
		var nomarlIDList = roleData.skillNormal_ID.ListStringToInt (';').ToArray ();
		var normalLevelList = roleData.skillNormal_DefLevel.ListStringToInt (';').ToArray ();
		for (int i = 0; i < nomarlIDList.Length; i++) {
			int tempLevel = PlayerPrefs.GetInt (string.Format ("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, i + 1), normalLevelList [i]);
			Role_skill_Normal skill = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_skill_NormalModelInstance ().GetElementById (nomarlIDList [i]);
			NormalSkillElement info = new NormalSkillElement (skill,tempLevel);
			dicNoraml [info.template.ID] = info;
		}
	}

	public float GetNextSkillValue(int mIndex){
		switch (mIndex) {
		case 1:
			// Levels are 1-based, so index attr_SkillNormal_1 is the next level's entry: level 2
			// with "10;20;30" returns 30; at the overall cap it returns 0.
			return attr_SkillNormal_1 >= attr_Highest_1 ? 0f : skill_n1.skillValue.ListStringToFloat (';') [attr_SkillNormal_1];
		case 2:
			return attr_SkillNormal_2 >= attr_Highest_2 ? 0f : skill_n2.skillValue.ListStringToFloat (';') [attr_SkillNormal_2];
		case 3:
			return attr_SkillNormal_3 >= attr_Highest_3 ? 0f : skill_n3.skillValue.ListStringToFloat (';') [attr_SkillNormal_3];
		case 4:
			return attr_SkillNormal_4 >= attr_Highest_4 ? 0f : skill_n4.skillValue.ListStringToFloat (';') [attr_SkillNormal_4];
		default:
			return 0f;
		}
	}

	Role_LevelUP GetLevelUpData(){
		// Linear scan returning the first row whose roleType and star both match.
		for (int i = 0; i < ZS_Entity<LocalModelManager>.GetEntity ().GetRole_LevelUPModelInstance().GetAllElements().Count; i++) {
			Role_LevelUP temp = ZS_Entity<LocalModelManager>.GetEntity ().GetRole_LevelUPModelInstance().GetAllElements()[i];
			if(temp.roleType == roleData.roleType && temp.roleStar == attr_Star){
				return temp;
			}
		}
		return null;
	}


	public void AddPiece(int mNum){
		// Adds to the saved count; a negative mNum subtracts.
		PlayerPrefs.SetInt(string.Format ("{0}_{1}", "Prefs_RoleAttr_Piece", roleData.ID),PieceNum+mNum);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece,roleData.ID);
	}

	public bool DoUnlock(){
		// Pieces left after paying the unlock cost: 12 held and cost 10 unlocks with 2 left; a
		// shortfall returns false with nothing changed.
		int surplus = PieceNum - roleData.pieceNum;
		if (surplus >= 0) {
			SetIsUnLock (true);
			SetPieceNum(surplus);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock,roleData.ID);
            ModuleManager.GetExcelDataModule ().ResolveRole (roleData.ID);

            UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Compose, roleData.ID.ToString());
			ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/Dush_JieSuo_Role", 1f);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Unlocks without spending pieces, playing sound or sending analytics.
	/// </summary>
	public void DoUnlock_Role(){
		SetIsUnLock (true);
		EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock,roleData.ID);
		ModuleManager.GetExcelDataModule ().ResolveRole (roleData.ID);
	}

	public bool DoStarUp(){
		// Cost is read before RealStarUp replaces levelUpData, so the current star's price is
		// charged; short-circuiting skips RealStarUp when pieces are short.
		int surplus = PieceNum - levelUpData.pieceNum;

		if (surplus >= 0 && RealStarUp ())
        {
			SetPieceNum(surplus);
			EventDispatcher.Instance.InvokeTrigger (EventNameList.Refresh_RoleStarUp, roleData.ID);
            UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Levelup, roleData.ID.ToString());
            ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/legendary_arena_jingle_01_sound", 1f);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises the star, reloads caps for it and saves it; skill values are not recomputed here.
	/// </summary>
	bool RealStarUp(){
		if (attr_Star < roleData.starMax) {
			attr_Star++;
			DeployStar();
			PlayerPrefs.SetInt (string.Format ("{0}_{1}", "Prefs_RoleAttr_Star", roleData.ID), attr_Star);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The increment has no cap check here; NormalSkillCanUp holds that test. An unknown index
	/// changes no level but still plays the sound and re-derives values.
	/// </summary>
	public void UpNormalSkill(int mIndex){
		switch (mIndex) {
		case 1:
			attr_SkillNormal_1++;
			PlayerPrefs.SetInt (string.Format ("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID,1), attr_SkillNormal_1);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill,roleData.ID);
			break;
		case 2:
			attr_SkillNormal_2++;
			PlayerPrefs.SetInt (string.Format ("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID,2), attr_SkillNormal_2);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill,roleData.ID);
			break;
		case 3:
			attr_SkillNormal_3++;
			PlayerPrefs.SetInt (string.Format ("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID,3), attr_SkillNormal_3);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill,roleData.ID);
			break;
		case 4:
			attr_SkillNormal_4++;
			PlayerPrefs.SetInt (string.Format ("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID,4), attr_SkillNormal_4);
			EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill,roleData.ID);
			break;
		}
		ZS_AudioController.Instantiate ().PlayEffectAudio ("PackFolder/Sound/legendary_available_01_sound", 1f);
		DeploySkillAttrValue ();
	}

	public bool NormalSkillCanUp(int mIndex){
		switch (mIndex) {
		case 1:
			// Compared against the per-star cap, not the overall cap.
			return attr_SkillNormal_1 < attr_CurrHighest_1;
		case 2:
			return attr_SkillNormal_2 < attr_CurrHighest_2;
		case 3:
			return attr_SkillNormal_3 < attr_CurrHighest_3;
		case 4:
			return attr_SkillNormal_4 < attr_CurrHighest_4;
		default:
			return false;
		}
	}

	public bool HaveCanUnlock(){
		// True when unlocking or starring up is possible and the role is still below its maximum
		// star.
		if (canUnlock || canLevelUp) {
			if (attr_Star < roleData.starMax) {
				return true;
			}
		}
		return false;
	}

}


/// <summary>
/// One normal skill's template and level, stored in RoleDataElement.dicNoraml.
/// </summary>
public class NormalSkillElement
{
	public int level = 0;
	public Role_skill_Normal template;
	float [] mValue;
	public NormalSkillElement(Role_skill_Normal mSkill,int mLevel){
		template = mSkill;
		level = mLevel;
		// Values are parsed once here; later template changes are not seen.
		mValue = template.skillValue.ListStringToFloat (';').ToArray();
	}

	public float GetValue(){
		// Level 0 or below gives 0; level n returns entry n-1 without the clamping
		// DeploySkillAttrValue applies.
		if (level <= 0) {
			return 0f;
		}
		return mValue [level - 1];
	}
}

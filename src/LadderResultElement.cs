/*
 * Loads one ladder record by ID and reads or writes its saved result (whether it was cleared, the
 * role used and the score) in ModulePrefs, under keys made of a fixed prefix followed by the
 * record's ID. Each getter reads prefs again on every call and only copies the value into its
 * private field, so a setter's value shows up on the next read. GetIcon feeds the saved role into
 * the role data module to reach that role's icon.
 */
using LocalModels;
using LocalModels.Bean;

public class LadderResultElement
    {
        LocalModels.Bean.Ladder_Ladder ladderData;
        /// <summary>
        /// 是否闯关成功
        /// </summary>
        private bool isComplate;
        /// <summary>
        /// 挑战成功使用的角色
        /// </summary>
        private int complateRolo;
        /// <summary>
        ///完成消除的分数
        /// </summary>
        private int complateScore;


        public LadderResultElement(int mID)
        {
            ladderData = ZS_Entity<LocalModelManager>.GetEntity().GetLadder_LadderModelInstance().GetElementById(mID);

        }
        public LocalModels.Bean.Ladder_Ladder LadderData
        {
            get
            {
                return ladderData;
            }
        }

        /// <summary>
        /// 是否闯关成功
        /// </summary>
        public bool IsComplate
        {
            get
            {
                // For a record with ID 5 the key is "Prefs_Ladder_SaveData_Complate5"; until
                // SetIsComplate writes it, the read returns false.
                isComplate = ModulePrefs.GetBool(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Complate", ladderData.ID), false);
                return isComplate;
            }
        }

        public void SetIsComplate(bool mValue)
        {
            ModulePrefs.SetBool(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Complate", ladderData.ID), mValue);
        }

        /// <summary>
        /// 挑战成功使用的角色
        /// </summary>
        public int ComplateRole
        {
            get
            {
                // -1 is returned when no role has been saved for this ladder.
                complateRolo = ModulePrefs.GetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Icon", ladderData.ID), -1);
                return complateRolo;
            }
        }

        public void SetComplateRole(int mValue)
        {
            ModulePrefs.SetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Icon", ladderData.ID), mValue);
        }

        /// <summary>
        ///完成消除的分数
        /// </summary>
        public int ComplateScore
        {
            get
            {
                
                // Likewise, -1 means no score has been saved.
                complateScore = ModulePrefs.GetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Score", ladderData.ID), -1);
                return complateScore;
            }
        }

        public void SetComplateScore(int mValue)
        {
            
             ModulePrefs.SetInt(string.Format("{0}{1}", "Prefs_Ladder_SaveData_Score", ladderData.ID), mValue);
        }

        /// <summary>
        /// The role ID passed on is ComplateRole, so it is -1 when nothing was saved.
        /// </summary>
        public string GetIcon()
        {
            //角色
            return ModuleManager.GetRoleDataModule().GetRoleAsID(ComplateRole).roleData.icon;
        }
    }

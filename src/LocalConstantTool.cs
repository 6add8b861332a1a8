/*
 * Holds the names of the main screen's child objects, one public string constant per name, which
 * serve as lookup keys. Every value is the same text as its constant name except WarningViewModule
 * and m_TurntableViewModule, which take their values from ViewNames. Lookups compare strings
 * exactly, so case, spelling and punctuation in each value must match the child's name character
 * for character. The constants are kept in ordinal order, uppercase names before lowercase.
 */
namespace Com.Game.Utils
{
    /// <summary>
    /// 主界面子物体名 (m_gameobjectDic 的键)
    /// </summary>
    public static class LocalConstantTool
    {
        public const string AddStarLabel = "AddStarLabel";
        public const string BoxDetail = "BoxDetail";
        public const string Btn_InfiniteStart = "Btn_InfiniteStart";
        public const string Chapter_Button_Left = "Chapter_Button_Left";
        public const string Chapter_Button_Right = "Chapter_Button_Right";
        public const string Chapter_Desc = "Chapter_Desc";
        /// <summary>
        /// The trailing underscore is part of the key text and must be kept.
        /// </summary>
        public const string Chapter_Sign_P_ = "Chapter_Sign_P_";
        public const string CostNum = "CostNum";
        public const string DiamondNum = "DiamondNum";
        public const string FatigueNum = "FatigueNum";
        public const string FunBtns = "FunBtns";
        /// <summary>
        /// Each of the five tabs Main, Options, Role, Store and Theme has a Group_btn_, a btn_ and
        /// a view_ constant.
        /// </summary>
        public const string Group_btn_Main = "Group_btn_Main";
        public const string Group_btn_Options = "Group_btn_Options";
        public const string Group_btn_Role = "Group_btn_Role";
        public const string Group_btn_Store = "Group_btn_Store";
        public const string Group_btn_Theme = "Group_btn_Theme";
        public const string HAND = "HAND";
        public const string HANDLabel = "HANDLabel";
        public const string NextDayButton = "NextDayButton";
        public const string NextDayIcon = "NextDayIcon";
        public const string NextDayLabel = "NextDayLabel";
        public const string NextDaySprite = "NextDaySprite";
        /// <summary>
        /// Matched by exact string, so this spelling must stay identical to the child object's
        /// name.
        /// </summary>
        public const string Opition = "Opition";
        public const string Panel_Box = "Panel_Box";
        public const string Panel_Chapter = "Panel_Chapter";
        public const string PomptLabel = "PomptLabel";
        public const string RATE = "RATE";
        public const string Role_RadPoint = "Role_RadPoint";
        public const string Sign_Points = "Sign_Points";
        public const string TITLE = "TITLE";
        public const string UIGrid_Main = "UIGrid_Main";
        public const string UIScrollView_Main = "UIScrollView_Main";
        public const string UnlockButton = "UnlockButton";
        public const string UnlockLebal = "UnlockLebal";
        public const string VideoButton = "VideoButton";
        /// <summary>
        /// Takes the ViewNames value, so this key changes whenever that view name changes.
        /// </summary>
        public const string WarningViewModule = ViewNames.WarningViewModule;
        public const string WindowBackground = "WindowBackground";
        public const string btn_Fatigue = "btn_Fatigue";
        public const string btn_Main = "btn_Main";
        public const string btn_Options = "btn_Options";
        public const string btn_Role = "btn_Role";
        public const string btn_Store = "btn_Store";
        public const string btn_Theme = "btn_Theme";
        /// <summary>
        /// Five keys share the group_Main_Ladder prefix: the base key plus NoWifi, Normal, RedPoint
        /// and Result.
        /// </summary>
        public const string group_Main_Ladder = "group_Main_Ladder";
        public const string group_Main_Ladder_NoWifi = "group_Main_Ladder_NoWifi";
        public const string group_Main_Ladder_Normal = "group_Main_Ladder_Normal";
        public const string group_Main_Ladder_RedPoint = "group_Main_Ladder_RedPoint";
        public const string group_Main_Ladder_Result = "group_Main_Ladder_Result";
        /// <summary>
        /// The Sale and Turntable groups each pair a base key with a Time_Countdown key; the
        /// turntable also has a Remain key.
        /// </summary>
        public const string group_Main_Sale = "group_Main_Sale";
        public const string group_Main_Sale_Time_Countdown = "group_Main_Sale_Time_Countdown";
        public const string group_Main_Turntable = "group_Main_Turntable";
        public const string group_Main_Turntable_Remain = "group_Main_Turntable_Remain";
        public const string group_Main_Turntable_Time_Countdown = "group_Main_Turntable_Time_Countdown";
        public const string lbl_FatigueTime = "lbl_FatigueTime";
        public const string lbl_Main_Ladder_Name = "lbl_Main_Ladder_Name";
        public const string lbl_Main_Ladder_Rank = "lbl_Main_Ladder_Rank";
        public const string lbl_Main_Ladder_Rank_Text = "lbl_Main_Ladder_Rank_Text";
        public const string lbl_Main_Ladder_Time = "lbl_Main_Ladder_Time";
        public const string lockedBg = "lockedBg";
        /// <summary>
        /// Like WarningViewModule, this aliases a ViewNames constant instead of a literal.
        /// </summary>
        public const string m_TurntableViewModule = ViewNames.m_TurntableViewModule;
        public const string other_ladder = "other_ladder";
        public const string pic_Main_Ladder_Icon = "pic_Main_Ladder_Icon";
        public const string pic_Main_Ladder_IconBG = "pic_Main_Ladder_IconBG";
        public const string pic_Main_Ladder_Type = "pic_Main_Ladder_Type";
        public const string star = "star";
        public const string starNum = "starNum";
        public const string unlockedBg = "unlockedBg";
        /// <summary>
        /// A second constant with the same name would not compile, but two names with the same
        /// value would compile and quietly share one key.
        /// </summary>
        public const string view_Main = "view_Main";
        public const string view_Options = "view_Options";
        public const string view_Role = "view_Role";
        public const string view_Store = "view_Store";
        public const string view_Theme = "view_Theme";
    }
}

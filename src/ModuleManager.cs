/*
 * Static access points. Each data module getter asks the data system controller singleton for the
 * module registered under a DataNames key and casts it to the requested type, while GetGameState
 * and GetGameController reach the game state held by GameApp. Every call resolves again with no
 * caching, so a getter returns whatever is registered at that moment.
 */
using LocalModels;


public class ModuleManager
{
	/// <summary>
	/// All members are static, so callers use the type directly and never need an instance.
	/// </summary>
	public ModuleManager ()
	{
	}
	#region 数据模块
	/// <summary>
	/// 获取游戏数据
	/// </summary>
	/// <returns>The game data module.</returns>
	public static GameDataModule GetGameDataModule()
	{
		// The getters differ only in the type argument and the DataNames key, and the two must
		// match how each module was registered.
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);       
	}

    public static ReadExcelDataModule GetExcelDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ReadExcelDataModule>(DataNames.ExcelDataModule);
    }

	public static ChestDataModule GetChestDataModule(){

		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ChestDataModule>(DataNames.Chest);
	}

	//排行榜模块
	public static RankingDataModule GetRankingDataModule(){
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<RankingDataModule>(DataNames.RankingDataModule);
	}
	#endregion

	#region 组件模块

	#endregion

	/// <summary>
	/// 获取游戏状态
	/// </summary>
	/// <returns>The state of the game.</returns>
	public static GameState GetGameState
    {
		get {
			// Looks up the state registered as StateNames.GAME in the GameApp singleton.
			return ZS_Entity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }      
	}

	/// <summary>
	/// 获取游戏控制器
	/// </summary>
	/// <returns>The state of the game.</returns>
	public static ZSController GetGameController
    {
		get {
			// The null check covers the case where no game state is found; the state is resolved
			// twice, once for the check and once to read the controller.
			if(GetGameState != null){
				return GetGameState.GetGameController;
			}
			return null;
        }      
	} 

    //角色
    public static RoleDataModule GetRoleDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<RoleDataModule>(DataNames.Role);
    }

    //大转盘
    public static TurntableDataModule GetTurntableDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<TurntableDataModule>(DataNames.TurntableDataModule);
    }
    public static BoxDataModule GetBoxDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<BoxDataModule>(DataNames.BoxDataModule);
    }
    public static LadderDataModule GetLadderDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LadderDataModule>(DataNames.LadderDataModule);
    }
    public static ShopDataModule GetShopDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule);
    }

	/// <summary>
	/// 获取关卡数据
	/// </summary>
	/// <returns>The level data module.</returns>
	public static LevelDataModule GetLevelDataModule()
	{
		return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<LevelDataModule>(DataNames.LEVEL);       
	}

    //道具
    public static PropsDataModule GetPropsDataModule()
    {
        return ZS_Entity<ZS_DataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props);
    }
}

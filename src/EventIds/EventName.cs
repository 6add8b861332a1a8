namespace Game.Info
{
    /// <summary>
    /// ZS_EVENT_MANAGER 事件Id (ZSController.OperateEvent 处理, GameState 注册).
    /// 同一事件的其他名字 (ZS_EVENT_ID, ZS_EVENTS_ENUM, GameEvent, ZS_EVENT_MANAGER.EVENT...) 取相同的值.
    /// 6, 7, 8 (GameDataModule), 21 (星星总数), 22 (刷新星星), 23 (钻石总数), 24 (语言), 25 (声音), 26 (视频加星), 27 (飘分) 由其他模块使用.
    /// </summary>
    public enum EventName
    {
        EventName_GameType = 1,                 // GameType, 也是 ttbGameController 的字面值 1
        EventName_OverType = 2,                 // OverType, 字面值 2 (ZSBoomAbstract, ObstacleWall...)
        EventName_PlayerType = 3,               // PlayerType, 字面值 3 (RocketItem)
        EventName_ZSBoomAbstract = 4,           // ZSBoomAbstract, 字面值 4
        EventName_AllCount = 5,                 // 分数改变, 字面值 5 (GameDataModule)
        EventName_CaeateMap = 9,
        EventName_CameraSizeType = 10,
        EventName_Action = 11,                  // bool 操作监听开关
        EventName_Bomb = 12,
        EventName_CameraType = 13,
        EventName_RefreshRoleUnlock = 14,       // int 角色Id: ResolveRole
        EventName_makeSingleRoleUnlock = 15,
        EventName_RefreshRoleNextPosition = 16,
        EventName_ChangeTheme = 17,             // ThemeType
        EventName_RefreshSelfPosition = 18,     // object[]{Vector3, float}
        EventName_OpenChestRefreshRoleState = 19, // 字面值 19 (RoleLockViewModule.PurchaseGiftEventId)
        EventName_ArriveCannon = 28,            // 字面值 28, 与 4 一起发送
    }
}

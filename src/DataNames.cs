/*
 * Holds the string names under which data modules are registered and fetched, such as the GAME
 * name BoxDataModule uses to reach GameDataModule and the names each module returns from GetName.
 */
using UnityEngine;

public class DataNames
{
    public static string GAME = "GameDataModule";
    public static string LANGUAGE = "LanguageDataModule";
    public static string AUDIO = "AudioDataModule";

    //广告
    public static string ADVERTISEMENT = "AdvertisementDataModule";
    //箱子元素数据
    public static string Chest="ChestDataModule";
	/// <summary>
	/// BoxDataModule.GetName returns this value, while ChestDataModule returns Chest.
	/// </summary>
	public static string BoxDataModule="BoxDataModule";


    //特殊角色
    public static string Role = "RoleDataModule";

    //主题
    public static string Theme = "ThemeDataModule";
	//转盘
	public static string TurntableDataModule="TurntableDataModule";
	//商店
	public static string ShopDataModule="ShopDataModule";
	//排行榜
	public static string RankingDataModule="RankingDataModule";
	//天梯
	public static string LadderDataModule="LadderDataModule";
	//首页大礼包
	public static string HomepageGift="HomepageGift";
    //章节
    public static string ChapterDataModule="ChapterDataModule";

	//关卡
	public static string LEVEL="LevelDataModule";
	//道具
	public static string Props="PropsDataModule";
	//关卡宝箱
	public static string LevelBox="LevelBoxDataModule";

	//Execl信息
	public static string ExcelDataModule = "ReadExcelDataModule";
}

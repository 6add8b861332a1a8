/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one theme row. unlockCost is an int here, unlike Shop_Config.cost, which is read as a
	/// float.
	/// </summary>
	public class Theme_sheet : LocalBean
	{
		//ID
		public int ID
		{
			get;
			set;
		}
		//01描述
		public String describe
		{
			get;
			set;
		}
		//主题名称号码
		public int nameIndex
		{
			get;
			set;
		}
		//解锁花费
		public int unlockCost
		{
			get;
			set;
		}
		//图标名称
		public String icon
		{
			get;
			set;
		}
		//图集名称
		public String bgAtlas
		{
			get;
			set;
		}
		//场景图名称
		public String bgName
		{
			get;
			set;
		}
		//游戏中特效（声波&波浪）
		public String effName
		{
			get;
			set;
		}
		//场景特效（流光&飘雪）
		public String effNameScene
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads three ints first, then five name strings for the icon, atlas, background and two
		/// effects. The strings are assigned without checking that the named assets exist.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			nameIndex = readInt();
			unlockCost = readInt();
			icon = readLocalString();
			bgAtlas = readLocalString();
			bgName = readLocalString();
			effName = readLocalString();
			effNameScene = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Theme_sheet();
		}
		
		public readonly static String data_file = "Theme_sheet";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one shop item row. cost is its only float, and rewardID is a string rather than an int
	/// ID.
	/// </summary>
	public class Shop_Config : LocalBean
	{
		//商品ID
		public int ID
		{
			get;
			set;
		}
		//01【备注】描述
		public String describe
		{
			get;
			set;
		}
		//名称号码
		public int nameIndex
		{
			get;
			set;
		}
		//商品描述号码
		public int descIndex
		{
			get;
			set;
		}
		//商品类型   0推荐商品 1道具 2主题 3钻石
		public int type
		{
			get;
			set;
		}
		//获得方式0购买
		public int getWay
		{
			get;
			set;
		}
		//购买需要花费的金币/钻石(0代表无法购买)
		public float cost
		{
			// This value is read with readFloat, not readInt, so the stored column must hold a
			// float value.
			get;
			set;
		}
		//获得点ID
		public int pointID
		{
			get;
			set;
		}
		//奖励格ID
		public String rewardID
		{
			get;
			set;
		}
		//排序
		public int sortIndex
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
		//是否超级推荐
		public int isSuper
		{
			get;
			set;
		}
		
		/// <summary>
		/// Makes twelve reads in column order. cost, the seventh, uses readFloat, and swapping it
		/// with a neighbouring readInt would read both columns with the wrong type. It always
		/// returns true.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			nameIndex = readInt();
			descIndex = readInt();
			type = readInt();
			getWay = readInt();
			cost = readFloat();
			pointID = readInt();
			rewardID = readLocalString();
			sortIndex = readInt();
			icon = readLocalString();
			isSuper = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Shop_Config();
		}
		
		/// <summary>
		/// Names the file for shop item rows. pointID and rewardID hold values kept here only as an
		/// int and a string, with no lookup in this class.
		/// </summary>
		public readonly static String data_file = "Shop_Config";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

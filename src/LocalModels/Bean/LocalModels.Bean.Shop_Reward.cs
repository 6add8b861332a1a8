/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one shop reward row that pairs an item ID with a quantity. Both are plain ints.
	/// </summary>
	public class Shop_Reward : LocalBean
	{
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
		//物品ID（防具武器，主题物品，货币类道具ID）
		public int ItemID
		{
			get;
			set;
		}
		//数量（防具、武器ID为0）
		public int num
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, describe, ItemID and num in order, and always returns true.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			ItemID = readInt();
			num = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Shop_Reward();
		}
		
		public readonly static String data_file = "Shop_Reward";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

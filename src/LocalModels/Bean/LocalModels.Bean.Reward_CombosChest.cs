/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one weighted chest-reward row. weight is only stored as an integer, and nothing in
	/// this class sums or scales it.
	/// </summary>
	public class Reward_CombosChest : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01宝箱奖励
		public String describe
		{
			get;
			set;
		}
		public int awardType
		{
			get;
			set;
		}
		public int awardNum
		{
			get;
			set;
		}
		public int weight
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, then describe as a string, then three ints, in the column order of the data
		/// file. This method never returns false itself, so a mismatched order would assign wrong
		/// values instead of failing here.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			awardType = readInt();
			awardNum = readInt();
			weight = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Reward_CombosChest();
		}
		
		public readonly static String data_file = "Reward_CombosChest";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one row of the challenge-progress table. Its properties keep their default values
	/// until readImpl assigns them.
	/// </summary>
	public class Reward_Challenge_progress : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01进度名称
		public String describe
		{
			get;
			set;
		}
		//进度计数起始数
		public int TrailingValue
		{
			get;
			set;
		}
		//两个结算点间随机增加的需求数
		public int needNums
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, describe and then two ints, strictly in declaration order. Each read takes the
		/// next column, so moving any line here shifts every later field. It always returns true.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			TrailingValue = readInt();
			needNums = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Reward_Challenge_progress();
		}
		
		public readonly static String data_file = "Reward_Challenge_progress";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

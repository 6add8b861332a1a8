/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one timed-gift row. Unlike most rows here it has no describe column, so the string
	/// read comes from the third column.
	/// </summary>
	public class Timegift_config : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//时间礼包获取轮数
		public int TimeGiftRound
		{
			get;
			set;
		}
		//特殊礼包解锁轮数
		public String UnlockGiftRound
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads two ints and then UnlockGiftRound as a string, which this class never parses into
		/// numbers.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			TimeGiftRound = readInt();
			UnlockGiftRound = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Timegift_config();
		}
		
		public readonly static String data_file = "Timegift_config";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

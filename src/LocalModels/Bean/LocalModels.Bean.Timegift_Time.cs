/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds a row of three ints with no string columns. Time is a plain int, and this class does
	/// not set its unit.
	/// </summary>
	public class Timegift_Time : LocalBean
	{
		//ID
		public int ID
		{
			get;
			set;
		}
		//解锁时间所需星星
		public int NeedStar
		{
			get;
			set;
		}
		//该星级时间礼包倒计时
		public int Time
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads the three ints in order and always returns true.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			NeedStar = readInt();
			Time = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Timegift_Time();
		}
		
		public readonly static String data_file = "Timegift_Time";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

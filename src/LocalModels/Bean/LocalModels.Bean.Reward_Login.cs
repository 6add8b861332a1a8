/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one login-reward row that pairs a special reward and a normal reward with a count of
	/// consecutive days.
	/// </summary>
	public class Reward_Login : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01登录名称
		public String describe
		{
			get;
			set;
		}
		//特殊奖励类型1=玩偶碎片
		public int SpecialrewardType
		{
			get;
			set;
		}
		//特殊奖励量
		public int SpecialrewardValue
		{
			get;
			set;
		}
		//普通奖励类型1=金币2=钻石
		public int NormalrewardType
		{
			get;
			set;
		}
		//普通奖励量
		public int NormalrewardValue
		{
			get;
			set;
		}
		//连续登录天数
		public int ContinuityDays
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID and describe, then the special type/value pair, then the normal pair, then
		/// ContinuityDays. Each type must stay directly before its value for the numbers to line up
		/// with the data.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			SpecialrewardType = readInt();
			SpecialrewardValue = readInt();
			NormalrewardType = readInt();
			NormalrewardValue = readInt();
			ContinuityDays = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Reward_Login();
		}
		
		/// <summary>
		/// This is the data file this row type is read from. GetFilename returns the same field, so
		/// the instance and static routes always give the same name.
		/// </summary>
		public readonly static String data_file = "Reward_Login";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

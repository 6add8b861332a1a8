/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one task row made of a type, a trigger condition and the number that condition needs.
	/// </summary>
	public class Reward_Task : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01名称
		public String describe
		{
			get;
			set;
		}
		//任务类型
		public int TaskType
		{
			get;
			set;
		}
		//触发条件
		public int conditionType
		{
			get;
			set;
		}
		//条件数值
		public int conditionNum
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads five columns in order. The this. qualifier on TaskType has no effect: it assigns
		/// the same property the other lines would.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			this.TaskType = readInt();
			conditionType = readInt();
			conditionNum = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Reward_Task();
		}
		
		public readonly static String data_file = "Reward_Task";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

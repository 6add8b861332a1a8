/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one daily-task row. Besides describe, it has three localised strings that come after
	/// the numeric task and reward fields.
	/// </summary>
	public class Reward_Daily : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01任务名称
		public String describe
		{
			get;
			set;
		}
		//任务类型
		public int taskType
		{
			get;
			set;
		}
		//任务需求数
		public int taskNeedNum
		{
			get;
			set;
		}
		//奖励类型
		public int rewardType
		{
			get;
			set;
		}
		//奖励数值
		public int rewardValue
		{
			get;
			set;
		}
		//任务描述
		public String explain
		{
			get;
			set;
		}
		//任务条件描述
		public String conditionExplain
		{
			get;
			set;
		}
		//任务完成条件描述
		public String completedExplain
		{
			get;
			set;
		}
		//难易程度
		public int difficulty
		{
			get;
			set;
		}
		
		/// <summary>
		/// The sequence int, string, four ints, three strings, int must mirror the stored column
		/// layout exactly. For example, swapping two of the string reads would put the condition
		/// text into completedExplain without any error. It returns true unconditionally.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			taskType = readInt();
			taskNeedNum = readInt();
			rewardType = readInt();
			rewardValue = readInt();
			explain = readLocalString();
			conditionExplain = readLocalString();
			completedExplain = readLocalString();
			difficulty = readInt();
			return true;
		}

		/// <summary>
		/// Returns a new, empty Reward_Daily whose properties are filled only when readImpl runs on
		/// it.
		/// </summary>
		public override LocalBean createBean()
		{
			return new Reward_Daily();
		}
		
		public readonly static String data_file = "Reward_Daily";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

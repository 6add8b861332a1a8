/*
 * Holds one Reward_Challenge row: a description, a task type, a target count, and an explain
 * string. createBean returns a new instance, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Reward_Challenge : LocalBean
	{
		public Reward_Challenge()
		{
		}
		
		public int ID { get; set; }

		// 挑战描述
		public string describe { get; set; }

		// 挑战类型
		public int taskType { get; set; }

		// 挑战目标数量
		public int taskNeedNum { get; set; }

		// 多语言描述
		public string explain { get; set; }

		/// <summary>
		/// Reads an int, a string, two ints, then the explain string.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.describe = this.readLocalString();
			this.taskType = this.readInt();
			this.taskNeedNum = this.readInt();
			this.explain = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Reward_Challenge();
		}

		public static readonly string data_file = "Reward_Challenge";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one Chest_Reward row with two reward type/value pairs, all ints. createBean returns a new
 * instance, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Chest_Reward : LocalBean
	{
		public Chest_Reward()
		{
		}
		
		public int ID { get; set; }

		// 奖励类型
		public int rewardType { get; set; }

		// 奖励数值
		public int rewardValue { get; set; }

		// 奖励类型2
		public int rewardType2 { get; set; }

		// 奖励数值2
		public int rewardValue2 { get; set; }

		/// <summary>
		/// Reads the ID, then rewardType and rewardValue, then the second pair, all as ints.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.rewardType = this.readInt();
			this.rewardValue = this.readInt();
			this.rewardType2 = this.readInt();
			this.rewardValue2 = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Chest_Reward();
		}

		public static readonly string data_file = "Chest_Reward";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

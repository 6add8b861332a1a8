/*
 * Holds one Reward_Award row: a description string, an award type, and a descIndex. createBean and
 * GetFilename serve loading.
 */
namespace LocalModels.Bean
{
	public class Reward_Award : LocalBean
	{
		public Reward_Award()
		{
		}
		
		public int ID { get; set; }

		// 成就描述
		public string describe { get; set; }

		// 成就类型
		public int AwardType { get; set; }

		// 名字
		public int descIndex { get; set; }

		/// <summary>
		/// Reads the ID, describe, AwardType, then descIndex.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.describe = this.readLocalString();
			this.AwardType = this.readInt();
			this.descIndex = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Reward_Award();
		}

		public static readonly string data_file = "Reward_Award";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

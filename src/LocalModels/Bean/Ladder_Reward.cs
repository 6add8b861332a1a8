/*
 * Holds one Ladder_Reward row: a description plus gold, diamond and chest ints. createBean and
 * GetFilename support loading.
 */
namespace LocalModels.Bean
{
	public class Ladder_Reward : LocalBean
	{
		public Ladder_Reward()
		{
		}
		
		public int ID { get; set; }

		// 描述
		public string describe { get; set; }

		// 奖励金币
		public int gold { get; set; }

		// 奖励钻石
		public int diamond { get; set; }

		// 奖励宝箱
		public int chest { get; set; }

		/// <summary>
		/// Reads the ID, the describe string, then gold, diamond and chest.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.describe = this.readLocalString();
			this.gold = this.readInt();
			this.diamond = this.readInt();
			this.chest = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Ladder_Reward();
		}

		public static readonly string data_file = "Ladder_Reward";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

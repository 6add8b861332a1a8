/*
 * Holds one LevelBox_LevelBox row: a box ID, a level step, and a rewards string. createBean and
 * GetFilename support loading.
 */
namespace LocalModels.Bean
{
	public class LevelBox_LevelBox : LocalBean
	{
		public LevelBox_LevelBox()
		{
		}
		
		public int ID { get; set; }

		//宝箱ID
		public int BoxID { get; set; }

		//每多少关
		public int LevelID { get; set; }

		// 奖励
		public string Rewards { get; set; }

		/// <summary>
		/// Reads three ints (ID, BoxID, LevelID), then the Rewards string.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.BoxID = this.readInt();
			this.LevelID = this.readInt();
			this.Rewards = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new LevelBox_LevelBox();
		}

		public static readonly string data_file = "LevelBox_LevelBox";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

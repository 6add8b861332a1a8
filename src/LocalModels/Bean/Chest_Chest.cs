/*
 * Holds one Chest_Chest row: an ID, a required score, and a reward kept as a raw string.
 * createBean and GetFilename support loading.
 */
namespace LocalModels.Bean
{
	public class Chest_Chest : LocalBean
	{
		public Chest_Chest()
		{
		}
		
		public int ID { get; set; }

		// 需要成就
		public int NeedScore { get; set; }

		//奖励
		public string Reward { get; set; }

		/// <summary>
		/// Reads an int ID, an int NeedScore, then the Reward string.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.NeedScore = this.readInt();
			this.Reward = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Chest_Chest();
		}

		public static readonly string data_file = "Chest_Chest";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one Ladder_Weight row: an ID and a gold int, loaded from data_file.
 */
namespace LocalModels.Bean
{
	public class Ladder_Weight : LocalBean
	{
		public Ladder_Weight()
		{
		}
		
		public int ID { get; set; }

		// 金币
		public int gold { get; set; }

		/// <summary>
		/// Reads the ID, then gold.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.gold = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Ladder_Weight();
		}

		public static readonly string data_file = "Ladder_Weight";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

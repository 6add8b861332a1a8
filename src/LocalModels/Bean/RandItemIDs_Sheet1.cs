/*
 * Holds one RandItemIDs_Sheet1 row: item IDs, probabilities and an explanation, all as raw
 * strings. createBean and GetFilename support loading.
 */
namespace LocalModels.Bean
{
	public class RandItemIDs_Sheet1 : LocalBean
	{
		public RandItemIDs_Sheet1()
		{
		}
		
		public int ID { get; set; }

		// 随机组
		public string itemID { get; set; }

		//概率
		public string p { get; set; }

		//描述
		public string explain { get; set; }

		/// <summary>
		/// Reads the int ID, then itemID, p and explain as strings. The pairing of item IDs with
		/// probabilities is handled outside this class.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.itemID = this.readLocalString();
			this.p = this.readLocalString();
			this.explain = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new RandItemIDs_Sheet1();
		}

		public static readonly string data_file = "RandItemIDs_Sheet1";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one FBName_Sheet1 row: an int ID and a name string, loaded from data_file.
 */
namespace LocalModels.Bean
{
	public class FBName_Sheet1 : LocalBean
	{
		public FBName_Sheet1()
		{
		}
		
		public int ID { get; set; }

		// 名字
		public string name { get; set; }

		/// <summary>
		/// Reads the ID, then the name string.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.name = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new FBName_Sheet1();
		}

		public static readonly string data_file = "FBName_Sheet1";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

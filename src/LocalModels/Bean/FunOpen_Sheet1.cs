/*
 * Holds one FunOpen_Sheet1 row: a description string and three ints (type, num, name). createBean
 * returns a new instance, and GetFilename returns "FunOpen_Sheet1".
 */
namespace LocalModels.Bean
{
	public class FunOpen_Sheet1 : LocalBean
	{
		public FunOpen_Sheet1()
		{
		}
		
		public int ID { get; set; }

		// 功能
		public string desc { get; set; }

		// 条件
		public int type { get; set; }

		// 级数
		public int num { get; set; }

		// 名字
		public int name { get; set; }

		/// <summary>
		/// Reads an int, a string, then three ints. The layout is identical to FunOpen_sheet's.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.desc = this.readLocalString();
			this.type = this.readInt();
			this.num = this.readInt();
			this.name = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new FunOpen_Sheet1();
		}

		public static readonly string data_file = "FunOpen_Sheet1";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

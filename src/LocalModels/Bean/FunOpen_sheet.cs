/*
 * Same layout as FunOpen_Sheet1, but loaded under its own data_file name, "FunOpen_sheet". That
 * name differs from the other only in letter case.
 */
namespace LocalModels.Bean
{
	public class FunOpen_sheet : LocalBean
	{
		public FunOpen_sheet()
		{
		}
		
		public int ID { get; set; }

		// 描述
		public string desc { get; set; }

		// 条件
		public int type { get; set; }

		// 级数
		public int num { get; set; }

		// 名字
		public int name { get; set; }

		/// <summary>
		/// Reads an int ID, the desc string, then type, num and name as ints.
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
			return new FunOpen_sheet();
		}

		public static readonly string data_file = "FunOpen_sheet";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

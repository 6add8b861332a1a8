/*
 * Holds one row of the ADBoard_sheet table. readImpl fills its seven properties from a record,
 * createBean returns a new empty instance of the same type, and GetFilename returns data_file as
 * the name of its data.
 */
namespace LocalModels.Bean
{
	public class ADBoard_sheet : LocalBean
	{
		public ADBoard_sheet()
		{
		}
		
		public int ID { get; set; }

		// 描述
		public string describe { get; set; }

		// 预设名
		public string preName { get; set; }

		// 优先显示
		public int type { get; set; }

		// 概率显示
		public int p { get; set; }

		//关联商店配置
		public int shopConfigID { get; set; }
	
		//商品显示条件
		public int shopLimit { get; set; }

		/// <summary>
		/// Reads one int, two local strings, then four ints, in this fixed order, and always
		/// returns true; moving a read changes which value lands in which property.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.describe = this.readLocalString();
			this.preName = this.readLocalString();
			this.type = this.readInt();
			this.p = this.readInt();
			this.shopConfigID = this.readInt();
			this.shopLimit = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new ADBoard_sheet();
		}

		public static readonly string data_file = "ADBoard_sheet";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

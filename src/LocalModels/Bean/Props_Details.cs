/*
 * Holds one Props_Details row describing a prop. Name and Desc are int indexes rather than text,
 * and Price is kept as a raw string. createBean returns a new instance, and GetFilename returns
 * data_file.
 */
namespace LocalModels.Bean
{
	public class Props_Details : LocalBean
	{
		public Props_Details()
		{
		}
		
		public int ID { get; set; }

		//名字
		public int Name { get; set; }

		// 详情
		public int Desc { get; set; }

		// 解锁等级
		public int Open { get; set; }

		// 持续时间
		public int Duration { get; set; }

		// 单局使用次数
		public int Times { get; set; }

		//购买价格
		public string Price { get; set; }

		// 道具ID
		public int PropID { get; set; }

		public int CoolDown { get; set; }

		public string Icon { get; set; }

		/// <summary>
		/// Reads six ints, the Price string, two ints (PropID, CoolDown), then Icon. CoolDown and
		/// Icon come last in the record.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.Name = this.readInt();
			this.Desc = this.readInt();
			this.Open = this.readInt();
			this.Duration = this.readInt();
			this.Times = this.readInt();
			this.Price = this.readLocalString();
			this.PropID = this.readInt();
			this.CoolDown = this.readInt();
			this.Icon = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Props_Details();
		}

		public static readonly string data_file = "Props_Details";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one row of the Cannon_chapter table. readImpl fills eight properties, createBean returns a
 * new Cannon_chapter, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Cannon_chapter : LocalBean
	{
		public Cannon_chapter()
		{
		}
		
		public int ID { get; set; }

		// 对应章节
		public int shopID { get; set; }

		// 前置章节
		public string preposeID { get; set; }

		// 解锁条件
		public int condition { get; set; }

		// 名字文本id
		public int name { get; set; }

		// 难度（显示星级）
		public int difficulty { get; set; }

		// 关卡数
		public int levelNum { get; set; }

		// 对应章节icon
		public int index { get; set; }

		/// <summary>
		/// Reads one string (preposeID) after two ints and before five more ints. preposeID stays a
		/// string, so any list of earlier chapters it holds is parsed elsewhere.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.shopID = this.readInt();
			this.preposeID = this.readLocalString();
			this.condition = this.readInt();
			this.name = this.readInt();
			this.difficulty = this.readInt();
			this.levelNum = this.readInt();
			this.index = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Cannon_chapter();
		}

		public static readonly string data_file = "Cannon_chapter";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds the Cannon_config settings row. readImpl fills six properties, createBean returns a new
 * instance, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Cannon_config : LocalBean
	{
		public Cannon_config()
		{
		}
		
		public int ID { get; set; }

		// 炸弹收缩动画慢速时长（s）
		public float beforBombShrinkTime { get; set; }

		// 炸弹收缩动画快速时长（s）
		public float bombShrinkTime { get; set; }

		//金币分数
		public string coinscore { get; set; }

		//游戏每10秒多5分钟  连续时间
		public int continue_time { get; set; }

		//分数限制
		public int limite_score { get; set; }

		/// <summary>
		/// Reads an int ID, two floats for the shrink durations, the coinscore string, then two
		/// ints. The order must match the record layout.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.beforBombShrinkTime = this.readFloat();
			this.bombShrinkTime = this.readFloat();
			this.coinscore = this.readLocalString();
			this.continue_time = this.readInt();
			this.limite_score = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Cannon_config();
		}

		public static readonly string data_file = "Cannon_config";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one Ladder_Ladder row per rank tier. readImpl fills sixteen properties: a name string, two
 * icon strings, then thirteen ints for promotion and hold counts, three reward ids, the standard
 * score, the drop loss, and two min/max score ranges. createBean returns a new instance, and
 * GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Ladder_Ladder : LocalBean
	{
		public Ladder_Ladder()
		{
		}
		
		public int ID { get; set; }

		// 段位名字
		public string ladderName { get; set; }

		// 段位icon
		public string icon { get; set; }

		// 段位等级icon
		public string icon_lv { get; set; }

		// 每段升段圈数
		public int upgradingNum { get; set; }

		//保级圈数
		public int staygradingNum { get; set; }

		// 升段奖励
		public int upReward { get; set; }

		//保段奖励
		public int stayReward { get; set; }

		//降段奖励
		public int downReward { get; set; }

		// 标准信誉
		public int standardScore { get; set; }

		//掉段损失
		public int lossNum { get; set; }

		// 较量累积分数 最小
		public int randomScoreTimes_Min { get; set; }

		// 较量累积分数 最大
		public int randomScoreTimes_Max { get; set; }

		// 闯关累积分数
		public int instantScore { get; set; }

		// 累积分数 最小
		public int instantMin { get; set; }

		// 累积分数 最大
		public int instantMax { get; set; }

		/// <summary>
		/// Reads one int, three strings, then twelve ints in the declared order. Each min/max pair
		/// is read min first. Nothing here checks that a minimum is not above its maximum.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.ladderName = this.readLocalString();
			this.icon = this.readLocalString();
			this.icon_lv = this.readLocalString();
			this.upgradingNum = this.readInt();
			this.staygradingNum = this.readInt();
			this.upReward = this.readInt();
			this.stayReward = this.readInt();
			this.downReward = this.readInt();
			this.standardScore = this.readInt();
			this.lossNum = this.readInt();
			this.randomScoreTimes_Min = this.readInt();
			this.randomScoreTimes_Max = this.readInt();
			this.instantScore = this.readInt();
			this.instantMin = this.readInt();
			this.instantMax = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Ladder_Ladder();
		}

		public static readonly string data_file = "Ladder_Ladder";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

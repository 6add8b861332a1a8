/*
 * Holds one row of the Box_Sheet1 table. readImpl fills the seventeen properties from a record,
 * createBean returns a fresh Box_Sheet1, and GetFilename returns data_file. Several reward
 * settings (fixedRewardType, fixedNum, fixedRandID, fixedArrLimitUp) are kept as raw strings, so
 * any splitting of them happens outside this class.
 */
namespace LocalModels.Bean
{
	public class Box_Sheet1 : LocalBean
	{
		public Box_Sheet1()
		{
		}
		
		public int ID { get; set; }

		// 类型
		public int boxType { get; set; }

		// 等级
		public int rolelvl { get; set; }

		// ICON
		public string icon { get; set; }

		// 描述
		public string explain { get; set; }

		// 名字
		public int nameIndex { get; set; }

		// 时间
		public float time { get; set; }

		// 掉落数量
		public int totalNum { get; set; }

		//基础类型
		public string fixedRewardType { get; set; }

		//基础数量
		public string fixedNum { get; set; }

		//固定道具随机ID
		public string fixedRandID { get; set; }

		//固定武器道具限制列表
		public string fixedArrLimitUp { get; set; }

		// 最小随机星级
		public int starMin { get; set; }

		// 最大随机星级
		public int starMax { get; set; }

		//固定为道具
		public int rewardItemID { get; set; }

		//道具限制列表
		public int arrLimitUp { get; set; }

		//宝箱开启消耗
		public int openCost { get; set; }

		/// <summary>
		/// Property order matches the read order below, with one exception: the strings explain and
		/// icon sit between ints. The sequence must stay as is, because each read fills the
		/// property it is assigned to, in turn.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.boxType = this.readInt();
			this.rolelvl = this.readInt();
			this.icon = this.readLocalString();
			this.explain = this.readLocalString();
			this.nameIndex = this.readInt();
			// time is the only value in this record that is read as a float; every other number is
			// an int.
			this.time = this.readFloat();
			this.totalNum = this.readInt();
			this.fixedRewardType = this.readLocalString();
			this.fixedNum = this.readLocalString();
			this.fixedRandID = this.readLocalString();
			this.fixedArrLimitUp = this.readLocalString();
			this.starMin = this.readInt();
			this.starMax = this.readInt();
			this.rewardItemID = this.readInt();
			this.arrLimitUp = this.readInt();
			this.openCost = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Box_Sheet1();
		}

		public static readonly string data_file = "Box_Sheet1";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

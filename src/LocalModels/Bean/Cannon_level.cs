/*
 * Holds one row of the Cannon_level table, one row per level. readImpl fills sixteen properties,
 * covering the level's chapter link, unlock rule, map prefab, camera range, edge size, images,
 * crown texts and prompt time. createBean returns a new instance, and GetFilename returns
 * data_file.
 */
namespace LocalModels.Bean
{
	public class Cannon_level : LocalBean
	{
		public Cannon_level()
		{
		}
		
		public int ID { get; set; }

		//字段名
		public int index { get; set; }

		// 对应章节
		public int shopID { get; set; }

		// 前置关卡
		public string preposeID { get; set; }

		// 解锁条件   0-前置关卡    1-倒计时   2-购买开放
		public int condition { get; set; }

		// 名字文本id
		public int name { get; set; }

		// 对应预制体名称
		public string map { get; set; }

		// 摄像机x值最小值
		public float cameraMin { get; set; }

		// 摄像机x值最大值
		public float cameraMax { get; set; }

		// 边缘参数width
		public float edgeWidth { get; set; }

		// 边缘参数height
		public float edgeHeight { get; set; }

		// 过渡图/结束图
		public string startAndEndMap { get; set; }

		// 背景图片
		public string BackGroundName { get; set; }

		// 对应载边目标描述
		public string crownDescribe { get; set; }

		// 特殊条件参数
		public string crownParams { get; set; }

		// 有新关卡解锁提醒的显示时间
		public int promptTime { get; set; }

		/// <summary>
		/// Reads three ints, a string, two ints, a string, four floats, four strings, and a final
		/// int. A read added or removed in the middle shifts every later property.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.index = this.readInt();
			this.shopID = this.readInt();
			this.preposeID = this.readLocalString();
			this.condition = this.readInt();
			this.name = this.readInt();
			this.map = this.readLocalString();
			// cameraMin and cameraMax are read as the pair of floats that bound the camera x
			// value. edgeWidth and edgeHeight are the next two floats.
			this.cameraMin = this.readFloat();
			this.cameraMax = this.readFloat();
			this.edgeWidth = this.readFloat();
			this.edgeHeight = this.readFloat();
			this.startAndEndMap = this.readLocalString();
			this.BackGroundName = this.readLocalString();
			this.crownDescribe = this.readLocalString();
			this.crownParams = this.readLocalString();
			this.promptTime = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Cannon_level();
		}

		public static readonly string data_file = "Cannon_level";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

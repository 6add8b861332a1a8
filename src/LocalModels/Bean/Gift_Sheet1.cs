/*
 * Holds one Gift_Sheet1 row: an ID, a required star count, and a role model name string.
 * createBean and GetFilename serve loading.
 */
namespace LocalModels.Bean
{
	public class Gift_Sheet1 : LocalBean
	{
		public Gift_Sheet1()
		{
		}
		
		public int ID { get; set; }

		// 需求星星数
		public int NeedStar { get; set; }

		// 角色模型
		public string RoleModelName { get; set; }

		/// <summary>
		/// Reads the ID, then NeedStar, then RoleModelName.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.NeedStar = this.readInt();
			this.RoleModelName = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Gift_Sheet1();
		}

		public static readonly string data_file = "Gift_Sheet1";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one Item_Award row. readImpl fills an ID, a description, the type, roleID and nameIndex
 * ints, and an icon string. createBean returns a new instance, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Item_Award : LocalBean
	{
		public Item_Award()
		{
		}
		
		public int ID { get; set; }

		// 描述
		public string describe { get; set; }

		//道具类型
		public int type { get; set; }

		//角色ID
		public int roleID { get; set; }

		// 名字
		public int nameIndex { get; set; }

		// icon
		public string icon { get; set; }

		/// <summary>
		/// Reads an int, a string, three ints, then the icon string.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.describe = this.readLocalString();
			this.type = this.readInt();
			this.roleID = this.readInt();
			this.nameIndex = this.readInt();
			this.icon = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Item_Award();
		}

		public static readonly string data_file = "Item_Award";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

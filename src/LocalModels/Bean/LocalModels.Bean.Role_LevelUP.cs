/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one level-up row keyed by role type and star. The two skill fields are kept as raw
	/// strings, and this class never parses them.
	/// </summary>
	public class Role_LevelUP : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01描述【必填项】
		public String describe
		{
			get;
			set;
		}
		//角色类型
		public int roleType
		{
			get;
			set;
		}
		//角色星级
		public int roleStar
		{
			get;
			set;
		}
		//达到需求所需碎片数量
		public int pieceNum
		{
			get;
			set;
		}
		//正在升级的技能熟练度
		public String skill_CurrHighest
		{
			get;
			set;
		}
		//技能最高熟练度
		public String skill_Highest
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads three ints after describe, then the two skill strings. pieceNum must stay the last
		/// int before the strings, or the string reads would consume numeric columns.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			roleType = readInt();
			roleStar = readInt();
			pieceNum = readInt();
			skill_CurrHighest = readLocalString();
			skill_Highest = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Role_LevelUP();
		}
		
		public readonly static String data_file = "Role_LevelUP";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

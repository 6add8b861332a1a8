/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one normal-skill row. Name and description are int values, while the effect value, the
	/// activation need and the icon are raw strings.
	/// </summary>
	public class Role_skill_Normal : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//01【备注】描述
		public String describe
		{
			get;
			set;
		}
		//技能名称
		public int skillName
		{
			get;
			set;
		}
		//技能描述
		public int skillDescribe
		{
			get;
			set;
		}
		//技能效果数值
		public String skillValue
		{
			get;
			set;
		}
		//技能激活需求
		public String skillNeed
		{
			get;
			set;
		}
		//技能icon
		public String icon
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, a string, two ints and three strings in order. skillValue and skillNeed are
		/// assigned as text, with no parsing in this class.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			skillName = readInt();
			skillDescribe = readInt();
			skillValue = readLocalString();
			skillNeed = readLocalString();
			icon = readLocalString();
			return true;
		}

		/// <summary>
		/// Returns a new, empty Role_skill_Normal with every property at its default.
		/// </summary>
		public override LocalBean createBean()
		{
			return new Role_skill_Normal();
		}
		
		public readonly static String data_file = "Role_skill_Normal";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

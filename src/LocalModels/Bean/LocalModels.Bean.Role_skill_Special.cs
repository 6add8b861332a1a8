/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one special-skill row. It mirrors Role_skill_Normal but has no effect-value or
	/// activation columns.
	/// </summary>
	public class Role_skill_Special : LocalBean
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
		//技能icon
		public String icon
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, describe, two ints and icon. The order matches the normal-skill table minus
		/// its two middle string columns, so the two tables cannot share one reader.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			skillName = readInt();
			skillDescribe = readInt();
			icon = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Role_skill_Special();
		}
		
		public readonly static String data_file = "Role_skill_Special";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

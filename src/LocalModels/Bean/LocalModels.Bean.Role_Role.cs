/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one character row. roleName is an int rather than text, and the normal-skill ID and
	/// default level are kept as unparsed strings.
	/// </summary>
	public class Role_Role : LocalBean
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
		public int roleName
		{
			get;
			set;
		}
		public int roleType
		{
			get;
			set;
		}
		/// <summary>
		/// pieceID is read directly before pieceNum, so the two must stay adjacent and in this
		/// order.
		/// </summary>
		public int pieceID
		{
			get;
			set;
		}
		public int pieceNum
		{
			get;
			set;
		}
		public int repeatNum
		{
			get;
			set;
		}
		public int starDefault
		{
			get;
			set;
		}
		/// <summary>
		/// starMax is read right after starDefault. This class does not check that the default is
		/// at or below the maximum.
		/// </summary>
		public int starMax
		{
			get;
			set;
		}
		//普通技能ID
		public String skillNormal_ID
		{
			get;
			set;
		}
		//技能默认最低熟练度
		public String skillNormal_DefLevel
		{
			get;
			set;
		}
		public int skillSpecial
		{
			get;
			set;
		}
		public int unLock_skillSpecial_Star
		{
			get;
			set;
		}
		public String icon
		{
			get;
			set;
		}
		public int defaultUnlocking
		{
			get;
			set;
		}
		public String audio_Die
		{
			get;
			set;
		}
		
		/// <summary>
		/// Makes sixteen reads in a row: ID, describe, seven ints, two strings, two ints, a string,
		/// an int and a string. Adding a column to the data means adding a read at the same
		/// position here, or every later field is misread.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			roleName = readInt();
			roleType = readInt();
			pieceID = readInt();
			pieceNum = readInt();
			repeatNum = readInt();
			starDefault = readInt();
			starMax = readInt();
			skillNormal_ID = readLocalString();
			skillNormal_DefLevel = readLocalString();
			skillSpecial = readInt();
			unLock_skillSpecial_Star = readInt();
			icon = readLocalString();
			defaultUnlocking = readInt();
			audio_Die = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Role_Role();
		}
		
		public readonly static String data_file = "Role_Role";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

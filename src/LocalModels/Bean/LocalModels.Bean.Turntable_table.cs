/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one wheel-slot row. It has a normal weight, a guaranteed-round flag with its own
	/// weight, and icon and weightPiece kept as strings.
	/// </summary>
	public class Turntable_table : LocalBean
	{
		//ID
		public int ID
		{
			get;
			set;
		}
		//备注
		public String des
		{
			get;
			set;
		}
		//类型1金币2钻石3碎片
		public int type
		{
			get;
			set;
		}
		//数值
		public int num
		{
			get;
			set;
		}
		//权重
		public int weight
		{
			get;
			set;
		}
		//是否保底轮内必出	0	否1	是
		public int isLeast
		{
			get;
			set;
		}
		//保底轮权重
		public int weightLeast
		{
			get;
			set;
		}
		//碎片icon
		public String icon
		{
			get;
			set;
		}
		//碎片权重
		public String weightPiece
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, des, five ints and two strings in order. weightPiece is a string, not an int
		/// like the other weights, so it must be read with readLocalString.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			des = readLocalString();
			type = readInt();
			num = readInt();
			weight = readInt();
			isLeast = readInt();
			weightLeast = readInt();
			icon = readLocalString();
			weightPiece = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Turntable_table();
		}
		
		public readonly static String data_file = "Turntable_table";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

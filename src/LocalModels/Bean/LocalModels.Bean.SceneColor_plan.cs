/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one colour-change plan. All colour values are kept as unparsed strings in the text
	/// formats the property comments give, and only transformation is numeric.
	/// </summary>
	public class SceneColor_plan : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//揭示培养，创学习，精神
		public String describe
		{
			get;
			set;
		}
		//需要改变的颜色
		public String changeColor
		{
			get;
			set;
		}
		//改变方式 1、色调2、灰度3、色调和灰度
		public int transformation
		{
			get;
			set;
		}
		//木箱改变后颜色 格式：hsb
		public String UV_Box
		{
			get;
			set;
		}
		//砖块改变后颜色 格式：hsb
		public String UV_Wall
		{
			get;
			set;
		}
		//大炮颜色 格式：rgba
		public String UV_Cannon
		{
			get;
			set;
		}
		//地板颜色 格式：rgba
		public String groundColor
		{
			get;
			set;
		}
		//背光颜色 格式：rgba
		public String lightEffect
		{
			get;
			set;
		}
		//微尘颜色 格式：rgba
		public String flyEffect
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads describe and changeColor as strings, transformation as an int, then six colour
		/// strings. transformation sits between string runs, so treating all strings as one block
		/// would misread it.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			changeColor = readLocalString();
			transformation = readInt();
			UV_Box = readLocalString();
			UV_Wall = readLocalString();
			UV_Cannon = readLocalString();
			groundColor = readLocalString();
			lightEffect = readLocalString();
			flyEffect = readLocalString();
			return true;
		}

		public override LocalBean createBean()
		{
			return new SceneColor_plan();
		}
		
		/// <summary>
		/// Names the file for plan rows. SceneColor_trigger rows carry a planID int but do not
		/// resolve it themselves.
		/// </summary>
		public readonly static String data_file = "SceneColor_plan";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one trigger row linking a level and a distance to a plan. planID is a plain int, and
	/// this class never looks it up in SceneColor_plan or checks that it exists.
	/// </summary>
	public class SceneColor_trigger : LocalBean
	{
		public int ID
		{
			get;
			set;
		}
		//002 描述【备注】
		public String describe
		{
			get;
			set;
		}
		//关卡ID
		public int levelID
		{
			get;
			set;
		}
		//关卡进度（米）
		public int meters
		{
			get;
			set;
		}
		//改变方案ID
		public int planID
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads ID, describe and three ints in order, and always returns true.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			levelID = readInt();
			meters = readInt();
			planID = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new SceneColor_trigger();
		}
		
		public readonly static String data_file = "SceneColor_trigger";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

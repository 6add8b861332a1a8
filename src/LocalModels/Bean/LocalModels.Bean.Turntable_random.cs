/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one prize-wheel layout row: an option count plus eight fixed weight slots.
	/// </summary>
	public class Turntable_random : LocalBean
	{
		//ID
		public int ID
		{
			get;
			set;
		}
		public String des
		{
			get;
			set;
		}
		//选项数量
		public int num
		{
			get;
			set;
		}
		//选项权重1
		public int weight1
		{
			get;
			set;
		}
		//选项权重2
		public int weight2
		{
			get;
			set;
		}
		//选项权重3
		public int weight3
		{
			get;
			set;
		}
		//选项权重4
		public int weight4
		{
			get;
			set;
		}
		//选项权重5
		public int weight5
		{
			get;
			set;
		}
		//选项权重6
		public int weight6
		{
			get;
			set;
		}
		//选项权重7
		public int weight7
		{
			get;
			set;
		}
		//选项权重8
		public int weight8
		{
			get;
			set;
		}
		
		/// <summary>
		/// Always reads all eight weights, whatever num holds, so every row must store eight weight
		/// columns. For num = 5, weight6 to weight8 are still read and assigned, because nothing
		/// here uses num to limit the reads.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			des = readLocalString();
			num = readInt();
			weight1 = readInt();
			weight2 = readInt();
			weight3 = readInt();
			weight4 = readInt();
			weight5 = readInt();
			weight6 = readInt();
			weight7 = readInt();
			weight8 = readInt();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Turntable_random();
		}
		
		/// <summary>
		/// Names the file for wheel layout rows, which Turntable_table rows are kept separate from.
		/// </summary>
		public readonly static String data_file = "Turntable_random";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

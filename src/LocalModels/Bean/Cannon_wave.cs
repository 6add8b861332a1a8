/*
 * Holds one row of the Cannon_wave table. It has four obstacle random groups, kept as raw strings,
 * and an int group count. createBean returns a new Cannon_wave, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Cannon_wave : LocalBean
	{
		public Cannon_wave()
		{
		}
		
		public int ID { get; set; }

		// 障碍随机组1
		public string obstacleRandomGroup1 { get; set; }

		// 障碍随机组2
		public string obstacleRandomGroup2 { get; set; }

		// 障碍随机组3
		public string obstacleRandomGroup3 { get; set; }

		// 障碍随机组4
		public string obstacleRandomGroup4 { get; set; }

		// 障碍物组数
		public int obstacleGroupNum { get; set; }

		/// <summary>
		/// Reads the ID, the four group strings in order 1 to 4, then obstacleGroupNum. Any parsing
		/// of the group strings happens outside this class.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.obstacleRandomGroup1 = this.readLocalString();
			this.obstacleRandomGroup2 = this.readLocalString();
			this.obstacleRandomGroup3 = this.readLocalString();
			this.obstacleRandomGroup4 = this.readLocalString();
			this.obstacleGroupNum = this.readInt();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Cannon_wave();
		}

		public static readonly string data_file = "Cannon_wave";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one Cannon_rush row: an int ID and two floats. createBean and GetFilename serve the same
 * loading pattern as the other beans.
 */
namespace LocalModels.Bean
{
	public class Cannon_rush : LocalBean
	{
		public Cannon_rush()
		{
		}
		
		public int ID { get; set; }

		public float Distance { get; set; }

		public float DeadlineSpeed { get; set; }

		/// <summary>
		/// Reads the ID, then Distance, then DeadlineSpeed.
		/// </summary>
		protected override bool readImpl()
		{
			this.ID = this.readInt();
			this.Distance = this.readFloat();
			this.DeadlineSpeed = this.readFloat();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Cannon_rush();
		}

		public static readonly string data_file = "Cannon_rush";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

/*
 * Holds one row of the language lookup table. Each row has a lowercase id, a notes string, and one
 * string per language. createBean returns a new instance, and GetFilename returns data_file.
 */
namespace LocalModels.Bean
{
	public class Language_ComparisonTable : LocalBean
	{
		public Language_ComparisonTable()
		{
		}
		
		public int id { get; set; }

		// 备注
		public string notes { get; set; }

		// English
		public string english { get; set; }

		//简体中文
		public string chinese { get; set; }

		// Italian
		public string italian { get; set; }

		// Spanish
		public string spanish { get; set; }

		// Turkish
		public string turkish { get; set; }

		// Arabic
		public string arabic { get; set; }

		// India
		public string india { get; set; }

		// Portuguese
		public string portuguese { get; set; }

		// Traditional chinese
		public string traditionalchinese { get; set; }

		// German
		public string german { get; set; }

		// French
		public string french { get; set; }

		// Korean
		public string korean { get; set; }

		// Japanese
		public string japanese { get; set; }

		// Russian
		public string russian { get; set; }

		/// <summary>
		/// Reads the int id, then notes, then fifteen language strings in a fixed order: english,
		/// chinese, italian, spanish, turkish, arabic, india, portuguese, traditionalchinese,
		/// german, french, korean, japanese, russian. A language column added to the data needs its
		/// read placed at the matching position, or every later language shifts by one.
		/// </summary>
		protected override bool readImpl()
		{
			this.id = this.readInt();
			this.notes = this.readLocalString();
			this.english = this.readLocalString();
			this.chinese = this.readLocalString();
			this.italian = this.readLocalString();
			this.spanish = this.readLocalString();
			this.turkish = this.readLocalString();
			this.arabic = this.readLocalString();
			this.india = this.readLocalString();
			this.portuguese = this.readLocalString();
			this.traditionalchinese = this.readLocalString();
			this.german = this.readLocalString();
			this.french = this.readLocalString();
			this.korean = this.readLocalString();
			this.japanese = this.readLocalString();
			this.russian = this.readLocalString();
			return true;
		}
		
		public override LocalBean createBean()
		{
			return new Language_ComparisonTable();
		}

		public static readonly string data_file = "Language_ComparisonTable";

		public override string GetFilename()
		{
			return data_file;
		}
	}
}

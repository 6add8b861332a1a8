/*自动生成代码, 不可修改*/
using System;

namespace LocalModels.Bean
{
	/// <summary>
	/// Holds one price-tier row with separate Android and iOS tier strings and two float prices.
	/// </summary>
	public class Shop_Point : LocalBean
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
		//谷歌平板支付档位
		public String androidIDs
		{
			get;
			set;
		}
		//苹果支付档位
		public String iosIDs
		{
			get;
			set;
		}
		//价格
		public float price
		{
			get;
			set;
		}
		//价格号码
		public int priceIndex
		{
			get;
			set;
		}
		//差1元到达下一档位的价格
		public float priceAll
		{
			get;
			set;
		}
		
		/// <summary>
		/// Reads price and priceAll with readFloat and priceIndex between them with readInt. That
		/// float/int/float alternation must match the stored layout exactly.
		/// </summary>
		protected override bool readImpl()
		{
			ID = readInt();
			describe = readLocalString();
			androidIDs = readLocalString();
			iosIDs = readLocalString();
			price = readFloat();
			priceIndex = readInt();
			priceAll = readFloat();
			return true;
		}

		public override LocalBean createBean()
		{
			return new Shop_Point();
		}
		
		public readonly static String data_file = "Shop_Point";
		public override string GetFilename()
		{
			return data_file;
		}
	}
}

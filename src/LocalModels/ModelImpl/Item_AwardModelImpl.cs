/*
 * Binds LocalModel to Item_Award rows, supplying a fresh Item_Award as builder and its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Item_AwardModelImpl: LocalModel<Item_Award,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Item_Award();
	    }
	
	    protected override int GetBeanKey(Item_Award bean)
	    {
	        return bean.ID;
	    }
	}
}

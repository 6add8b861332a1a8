/*
 * Binds LocalModel to Shop_Reward rows, supplying a fresh Shop_Reward as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_RewardModelImpl: LocalModel<Shop_Reward,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Shop_Reward();
	    }
	
	    protected override int GetBeanKey(Shop_Reward bean)
	    {
	        return bean.ID;
	    }
	}
}

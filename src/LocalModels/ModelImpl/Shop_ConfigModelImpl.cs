/*
 * Binds LocalModel to Shop_Config rows, supplying a fresh Shop_Config as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_ConfigModelImpl: LocalModel<Shop_Config,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Shop_Config();
	    }
	
	    protected override int GetBeanKey(Shop_Config bean)
	    {
	        return bean.ID;
	    }
	}
}

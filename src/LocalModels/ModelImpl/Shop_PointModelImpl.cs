/*
 * Binds LocalModel to Shop_Point rows, supplying a fresh Shop_Point as builder and its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Shop_PointModelImpl: LocalModel<Shop_Point,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Shop_Point();
	    }
	
	    protected override int GetBeanKey(Shop_Point bean)
	    {
	        return bean.ID;
	    }
	}
}

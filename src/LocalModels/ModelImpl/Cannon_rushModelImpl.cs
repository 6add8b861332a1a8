/*
 * Binds LocalModel to Cannon_rush rows, supplying a fresh Cannon_rush as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_rushModelImpl: LocalModel<Cannon_rush,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_rush();
	    }
	
	    protected override int GetBeanKey(Cannon_rush bean)
	    {
	        return bean.ID;
	    }
	}
}

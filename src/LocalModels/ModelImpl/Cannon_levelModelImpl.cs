/*
 * Binds LocalModel to Cannon_level rows, supplying a fresh Cannon_level as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_levelModelImpl: LocalModel<Cannon_level,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_level();
	    }
	
	    protected override int GetBeanKey(Cannon_level bean)
	    {
	        return bean.ID;
	    }
	}
}

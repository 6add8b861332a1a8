/*
 * Binds LocalModel to Cannon_config rows, supplying a fresh Cannon_config as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_configModelImpl: LocalModel<Cannon_config,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_config();
	    }
	
	    protected override int GetBeanKey(Cannon_config bean)
	    {
	        return bean.ID;
	    }
	}
}

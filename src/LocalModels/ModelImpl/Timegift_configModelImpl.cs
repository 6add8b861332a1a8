/*
 * Binds LocalModel to Timegift_config rows, supplying a fresh Timegift_config as builder and its
 * ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_configModelImpl: LocalModel<Timegift_config,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Timegift_config();
	    }
	
	    protected override int GetBeanKey(Timegift_config bean)
	    {
	        return bean.ID;
	    }
	}
}

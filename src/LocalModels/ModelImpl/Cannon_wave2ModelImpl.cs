/*
 * Binds LocalModel to Cannon_wave2 rows, supplying a fresh Cannon_wave2 as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_wave2ModelImpl: LocalModel<Cannon_wave2,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_wave2();
	    }
	
	    protected override int GetBeanKey(Cannon_wave2 bean)
	    {
	        return bean.ID;
	    }
	}
}

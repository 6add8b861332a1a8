/*
 * Binds LocalModel to Turntable_random rows, supplying a fresh Turntable_random as builder and its
 * ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Turntable_randomModelImpl: LocalModel<Turntable_random,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Turntable_random();
	    }
	
	    protected override int GetBeanKey(Turntable_random bean)
	    {
	        return bean.ID;
	    }
	}
}

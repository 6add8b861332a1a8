/*
 * Binds LocalModel to Cannon_wave rows, supplying a fresh Cannon_wave as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_waveModelImpl: LocalModel<Cannon_wave,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_wave();
	    }
	
	    protected override int GetBeanKey(Cannon_wave bean)
	    {
	        return bean.ID;
	    }
	}
}

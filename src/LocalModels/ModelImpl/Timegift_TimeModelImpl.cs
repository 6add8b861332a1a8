/*
 * Binds LocalModel to Timegift_Time rows, supplying a fresh Timegift_Time as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Timegift_TimeModelImpl: LocalModel<Timegift_Time,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Timegift_Time();
	    }
	
	    protected override int GetBeanKey(Timegift_Time bean)
	    {
	        return bean.ID;
	    }
	}
}

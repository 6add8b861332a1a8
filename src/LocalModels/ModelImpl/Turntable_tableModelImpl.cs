/*
 * Binds LocalModel to Turntable_table rows, supplying a fresh Turntable_table as builder and its
 * ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Turntable_tableModelImpl: LocalModel<Turntable_table,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Turntable_table();
	    }
	
	    protected override int GetBeanKey(Turntable_table bean)
	    {
	        return bean.ID;
	    }
	}
}

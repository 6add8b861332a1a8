/*
 * Binds LocalModel to Gift_Sheet1 rows, supplying a fresh Gift_Sheet1 as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Gift_Sheet1ModelImpl: LocalModel<Gift_Sheet1,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Gift_Sheet1();
	    }
	
	    protected override int GetBeanKey(Gift_Sheet1 bean)
	    {
	        return bean.ID;
	    }
	}
}

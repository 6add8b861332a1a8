/*
 * Binds LocalModel to FunOpen_Sheet1 rows, supplying a fresh FunOpen_Sheet1 as builder and its ID
 * as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class FunOpen_Sheet1ModelImpl: LocalModel<FunOpen_Sheet1,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new FunOpen_Sheet1();
	    }
	
	    protected override int GetBeanKey(FunOpen_Sheet1 bean)
	    {
	        return bean.ID;
	    }
	}
}

/*
 * Binds LocalModel to FBName_Sheet1 rows, supplying a fresh FBName_Sheet1 as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class FBName_Sheet1ModelImpl: LocalModel<FBName_Sheet1,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new FBName_Sheet1();
	    }
	
	    protected override int GetBeanKey(FBName_Sheet1 bean)
	    {
	        return bean.ID;
	    }
	}
}

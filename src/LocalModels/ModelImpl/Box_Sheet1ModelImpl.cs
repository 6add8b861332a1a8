/*
 * Binds LocalModel to Box_Sheet1 rows, supplying a fresh Box_Sheet1 as builder and its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Box_Sheet1ModelImpl: LocalModel<Box_Sheet1,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Box_Sheet1();
	    }
	
	    protected override int GetBeanKey(Box_Sheet1 bean)
	    {
	        return bean.ID;
	    }
	}
}

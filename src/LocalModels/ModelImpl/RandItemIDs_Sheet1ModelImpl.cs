/*
 * Binds LocalModel to RandItemIDs_Sheet1 rows, supplying a fresh RandItemIDs_Sheet1 as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class RandItemIDs_Sheet1ModelImpl: LocalModel<RandItemIDs_Sheet1,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new RandItemIDs_Sheet1();
	    }
	
	    protected override int GetBeanKey(RandItemIDs_Sheet1 bean)
	    {
	        return bean.ID;
	    }
	}
}

/*
 * Binds LocalModel to Ladder_Weight rows, supplying a fresh Ladder_Weight as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Ladder_WeightModelImpl: LocalModel<Ladder_Weight,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Ladder_Weight();
	    }
	
	    protected override int GetBeanKey(Ladder_Weight bean)
	    {
	        return bean.ID;
	    }
	}
}

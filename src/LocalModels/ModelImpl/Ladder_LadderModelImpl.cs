/*
 * Binds LocalModel to Ladder_Ladder rows, supplying a fresh Ladder_Ladder as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Ladder_LadderModelImpl: LocalModel<Ladder_Ladder,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Ladder_Ladder();
	    }
	
	    protected override int GetBeanKey(Ladder_Ladder bean)
	    {
	        return bean.ID;
	    }
	}
}

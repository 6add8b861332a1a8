/*
 * Binds LocalModel to Ladder_Reward rows, supplying a fresh Ladder_Reward as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Ladder_RewardModelImpl: LocalModel<Ladder_Reward,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Ladder_Reward();
	    }
	
	    protected override int GetBeanKey(Ladder_Reward bean)
	    {
	        return bean.ID;
	    }
	}
}

/*
 * Binds LocalModel to Chest_Reward rows, supplying a fresh Chest_Reward as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Chest_RewardModelImpl: LocalModel<Chest_Reward,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Chest_Reward();
	    }
	
	    protected override int GetBeanKey(Chest_Reward bean)
	    {
	        return bean.ID;
	    }
	}
}

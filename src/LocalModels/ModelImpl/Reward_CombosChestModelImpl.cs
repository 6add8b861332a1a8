/*
 * Binds LocalModel to Reward_CombosChest rows, supplying a fresh Reward_CombosChest as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_CombosChestModelImpl: LocalModel<Reward_CombosChest,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_CombosChest();
	    }
	
	    protected override int GetBeanKey(Reward_CombosChest bean)
	    {
	        return bean.ID;
	    }
	}
}

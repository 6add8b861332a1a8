/*
 * Binds LocalModel to Reward_Award rows, supplying a fresh Reward_Award as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_AwardModelImpl: LocalModel<Reward_Award,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Award();
	    }
	
	    protected override int GetBeanKey(Reward_Award bean)
	    {
	        return bean.ID;
	    }
	}
}

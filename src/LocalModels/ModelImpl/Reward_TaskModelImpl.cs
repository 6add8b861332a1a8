/*
 * Binds LocalModel to Reward_Task rows, supplying a fresh Reward_Task as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_TaskModelImpl: LocalModel<Reward_Task,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Task();
	    }
	
	    protected override int GetBeanKey(Reward_Task bean)
	    {
	        return bean.ID;
	    }
	}
}

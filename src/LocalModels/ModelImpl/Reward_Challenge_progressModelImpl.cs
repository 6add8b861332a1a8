/*
 * Binds LocalModel to Reward_Challenge_progress rows, supplying a fresh Reward_Challenge_progress
 * as builder and its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_Challenge_progressModelImpl: LocalModel<Reward_Challenge_progress,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Challenge_progress();
	    }
	
	    protected override int GetBeanKey(Reward_Challenge_progress bean)
	    {
	        return bean.ID;
	    }
	}
}

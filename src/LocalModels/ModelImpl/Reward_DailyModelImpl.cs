/*
 * Binds LocalModel to Reward_Daily rows, supplying a fresh Reward_Daily as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_DailyModelImpl: LocalModel<Reward_Daily,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Daily();
	    }
	
	    protected override int GetBeanKey(Reward_Daily bean)
	    {
	        return bean.ID;
	    }
	}
}

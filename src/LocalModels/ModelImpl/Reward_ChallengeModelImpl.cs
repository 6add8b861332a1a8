/*
 * Binds LocalModel to Reward_Challenge rows, supplying a fresh Reward_Challenge as builder and its
 * ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_ChallengeModelImpl: LocalModel<Reward_Challenge,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Challenge();
	    }
	
	    protected override int GetBeanKey(Reward_Challenge bean)
	    {
	        return bean.ID;
	    }
	}
}

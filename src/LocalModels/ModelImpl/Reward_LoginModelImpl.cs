/*
 * Binds LocalModel to Reward_Login rows, supplying a fresh Reward_Login as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Reward_LoginModelImpl: LocalModel<Reward_Login,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Reward_Login();
	    }
	
	    protected override int GetBeanKey(Reward_Login bean)
	    {
	        return bean.ID;
	    }
	}
}

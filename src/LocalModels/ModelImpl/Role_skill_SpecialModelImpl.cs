/*
 * Binds LocalModel to Role_skill_Special rows, supplying a fresh Role_skill_Special as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_skill_SpecialModelImpl: LocalModel<Role_skill_Special,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Role_skill_Special();
	    }
	
	    protected override int GetBeanKey(Role_skill_Special bean)
	    {
	        return bean.ID;
	    }
	}
}

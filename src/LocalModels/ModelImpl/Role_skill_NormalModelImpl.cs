/*
 * Binds LocalModel to Role_skill_Normal rows, supplying a fresh Role_skill_Normal as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_skill_NormalModelImpl: LocalModel<Role_skill_Normal,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Role_skill_Normal();
	    }
	
	    protected override int GetBeanKey(Role_skill_Normal bean)
	    {
	        return bean.ID;
	    }
	}
}

/*
 * Binds LocalModel to Role_Role rows, supplying a fresh Role_Role as builder and its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_RoleModelImpl: LocalModel<Role_Role,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Role_Role();
	    }
	
	    protected override int GetBeanKey(Role_Role bean)
	    {
	        return bean.ID;
	    }
	}
}

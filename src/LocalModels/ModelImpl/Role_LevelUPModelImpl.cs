/*
 * Binds LocalModel to Role_LevelUP rows, supplying a fresh Role_LevelUP as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Role_LevelUPModelImpl: LocalModel<Role_LevelUP,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Role_LevelUP();
	    }
	
	    protected override int GetBeanKey(Role_LevelUP bean)
	    {
	        return bean.ID;
	    }
	}
}

/*
 * Binds LocalModel to Chest_Chest rows, supplying a fresh Chest_Chest as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Chest_ChestModelImpl: LocalModel<Chest_Chest,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Chest_Chest();
	    }
	
	    protected override int GetBeanKey(Chest_Chest bean)
	    {
	        return bean.ID;
	    }
	}
}

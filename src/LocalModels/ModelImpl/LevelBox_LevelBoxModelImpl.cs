/*
 * Binds LocalModel to LevelBox_LevelBox rows, supplying a fresh LevelBox_LevelBox as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class LevelBox_LevelBoxModelImpl: LocalModel<LevelBox_LevelBox,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new LevelBox_LevelBox();
	    }
	
	    protected override int GetBeanKey(LevelBox_LevelBox bean)
	    {
	        return bean.ID;
	    }
	}
}

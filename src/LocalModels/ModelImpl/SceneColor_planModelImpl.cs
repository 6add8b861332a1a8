/*
 * Binds LocalModel to SceneColor_plan rows, supplying a fresh SceneColor_plan as builder and its
 * ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneColor_planModelImpl: LocalModel<SceneColor_plan,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new SceneColor_plan();
	    }
	
	    protected override int GetBeanKey(SceneColor_plan bean)
	    {
	        return bean.ID;
	    }
	}
}

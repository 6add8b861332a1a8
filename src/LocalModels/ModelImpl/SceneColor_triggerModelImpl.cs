/*
 * Binds LocalModel to SceneColor_trigger rows, supplying a fresh SceneColor_trigger as builder and
 * its ID as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class SceneColor_triggerModelImpl: LocalModel<SceneColor_trigger,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new SceneColor_trigger();
	    }
	
	    protected override int GetBeanKey(SceneColor_trigger bean)
	    {
	        return bean.ID;
	    }
	}
}

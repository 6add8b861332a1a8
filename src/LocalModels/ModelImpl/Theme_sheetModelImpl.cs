/*
 * Binds LocalModel to Theme_sheet rows, supplying a fresh Theme_sheet as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Theme_sheetModelImpl: LocalModel<Theme_sheet,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Theme_sheet();
	    }
	
	    protected override int GetBeanKey(Theme_sheet bean)
	    {
	        return bean.ID;
	    }
	}
}

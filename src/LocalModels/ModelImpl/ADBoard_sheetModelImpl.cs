/*
 * Binds LocalModel to ADBoard_sheet rows, supplying a fresh ADBoard_sheet as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class ADBoard_sheetModelImpl: LocalModel<ADBoard_sheet,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new ADBoard_sheet();
	    }
	
	    protected override int GetBeanKey(ADBoard_sheet bean)
	    {
	        return bean.ID;
	    }
	}
}

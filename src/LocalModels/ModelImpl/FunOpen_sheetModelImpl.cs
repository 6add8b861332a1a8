/*
 * Binds LocalModel to FunOpen_sheet rows, supplying a fresh FunOpen_sheet as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class FunOpen_sheetModelImpl: LocalModel<FunOpen_sheet,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new FunOpen_sheet();
	    }
	
	    protected override int GetBeanKey(FunOpen_sheet bean)
	    {
	        return bean.ID;
	    }
	}
}

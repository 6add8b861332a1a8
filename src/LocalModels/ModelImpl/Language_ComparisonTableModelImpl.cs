/*
 * Binds LocalModel to Language_ComparisonTable rows, supplying a fresh instance as builder and
 * keying by the lowercase id field.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Language_ComparisonTableModelImpl: LocalModel<Language_ComparisonTable,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Language_ComparisonTable();
	    }
	
	    protected override int GetBeanKey(Language_ComparisonTable bean)
	    {
	        return bean.id;
	    }
	}
}

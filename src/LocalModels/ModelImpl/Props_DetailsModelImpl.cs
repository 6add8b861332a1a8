/*
 * Binds LocalModel to Props_Details rows, supplying a fresh Props_Details as builder and its ID as
 * key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Props_DetailsModelImpl: LocalModel<Props_Details,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Props_Details();
	    }
	
	    protected override int GetBeanKey(Props_Details bean)
	    {
	        return bean.ID;
	    }
	}
}

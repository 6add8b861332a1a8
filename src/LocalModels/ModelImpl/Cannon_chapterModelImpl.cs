/*
 * Binds LocalModel to Cannon_chapter rows, supplying a fresh Cannon_chapter as builder and its ID
 * as key.
 */
using LocalModels.Bean;

namespace LocalModels.ModelImpl
{
	public class Cannon_chapterModelImpl: LocalModel<Cannon_chapter,int>
	{
	
		protected override BeanBuilder GetBuilder()
	    {
	        return new Cannon_chapter();
	    }
	
	    protected override int GetBeanKey(Cannon_chapter bean)
	    {
	        return bean.ID;
	    }
	}
}

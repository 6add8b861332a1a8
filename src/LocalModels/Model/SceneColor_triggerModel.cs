/*
 * Read-only facade over SceneColor_triggerModelImpl that forwards both the single-row lookup by id
 * and the full-list request to the impl it owns.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels.ModelImpl;

namespace LocalModels.Model
{
	public class SceneColor_triggerModel
	{
	
	    /// <summary>
	    /// Each facade instance creates its own impl object, so two facades never share this field.
	    /// </summary>
	    private SceneColor_triggerModelImpl modelImpl = new SceneColor_triggerModelImpl();
	
	
		#region 打开关注注释
	    /// <summary>
	    /// 输入一个int类型元素Id，获得对应的元素
	    /// </summary>
	    /// <param name="id">元素ID</param>
	    public SceneColor_trigger GetElementById(int id)
	    {
	        return modelImpl.GetElementById(id);
	    }
	
	    /// <summary>
	    /// 获得全部的元素列表，返回列表是只读的。
	    /// </summary>
	    /// <returns></returns>
	    public IList<SceneColor_trigger> GetAllElements()
	    {
	        return modelImpl.GetAllElement();
	    }
		#endregion
	}
}

namespace LocalModels
{
	/// <summary>
	/// 表的原型: 造一个空行对象, 给出数据文件名
	/// </summary>
	public abstract class BeanBuilder
	{
		public abstract LocalBean createBean();

		public abstract string GetFilename();
	}
}

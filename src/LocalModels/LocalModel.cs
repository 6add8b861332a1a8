/*
 * Loads a tab-separated table from Resources on the first GetElementById or GetAllElement call. It
 * builds one bean per non-empty line through the subclass builder and indexes the beans by the
 * subclass key. Later calls reuse the cached list and dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalModels
{
	/// <summary>
	/// 一张表: 第一次使用时读入 Resources/LocalData/<表名>.txt
	/// (UTF-8, 制表符分隔, 第一行为列名, 之后每行一个 bean)
	/// </summary>
	public abstract class LocalModel<TBean, TKey> where TBean : LocalBean
	{
		private List<TBean> beanList;

		private Dictionary<TKey, TBean> beanDic;

		protected abstract BeanBuilder GetBuilder();

		protected abstract TKey GetBeanKey(TBean bean);

		public TBean GetElementById(TKey id)
		{
			this.load();
			TBean bean;
			this.beanDic.TryGetValue(id, out bean);
			return bean;
		}

		public IList<TBean> GetAllElement()
		{
			this.load();
			return this.beanList;
		}

		private void load()
		{
			// beanList is assigned last, after the dictionary, so a non-null list means a complete
			// load.
			if (this.beanList != null)
				return;

			BeanBuilder builder = this.GetBuilder();
			string file = builder.GetFilename();
			string[] lines = Resources.Load<TextAsset>("LocalData/" + file).text.Split('\n');
			string[] columns = lines[0].TrimEnd('\r').Split('\t');

			List<TBean> list = new List<TBean>();
			Dictionary<TKey, TBean> dic = new Dictionary<TKey, TBean>();
			for (int i = 1; i < lines.Length; i++)
			{
				string line = lines[i].TrimEnd('\r');
				if (line.Length == 0)
					continue;

				TBean bean = (TBean)builder.createBean();
				bean.Read(file, i + 1, columns, line.Split('\t'));
				list.Add(bean);
				// Dictionary.Add throws on a repeated key, so two rows with the same key abort the
				// load.
				dic.Add(this.GetBeanKey(bean), bean);
			}
			this.beanDic = dic;
			this.beanList = list;
		}
	}
}

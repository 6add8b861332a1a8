/// <summary>
/// A fixed box reward made of an award type, an amount, a random id and a limit value; Name looks
/// up the type's display text through ViewTools each time it is read.
/// </summary>
public class BoxFixedRewardInfo{
	/// <summary>
	/// reward类型
	/// </summary>
	public AwardType type;
	/// <summary>
	/// reward 数量
	/// </summary>
	public int num;
	/// <summary>
	/// random_id
	/// </summary>
	public int randID;
	/// <summary>
	/// !!!!min,max,count! arr_limit_up
	/// </summary>
	public int arrLimitUp;

	/// <summary>
	/// 获取该类型decs(res/lang->languagedefine)
	/// </summary>
	/// <value>The name.</value>
	public string Name{
		get{
			return ViewTools.GetAwardTypeName(type);
		}
	}

}

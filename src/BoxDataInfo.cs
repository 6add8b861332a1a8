/// <summary>
/// Holds one treasure box's id, its remaining unlock time and its lock state; an id of zero makes
/// isExist false, meaning no box is present.
/// </summary>
public class BoxDataInfo{
	/// <summary>
	/// 宝箱ID
	/// </summary>
	public int boxID;
	/// <summary>
	/// 宝箱剩余解锁时间
	/// </summary>
	public int leftTime;
	/// <summary>
	/// 宝箱解锁状态
	/// </summary>
	public BoxStateType unlockState;
	/// <summary>
	/// 宝箱解锁状态(未锁定，解锁中，已解锁)
	/// </summary>
	public enum BoxStateType:int{
		Lock,
		Unlocking,
		UnLocked
	}

	/// <summary>
	/// 当前宝箱存在(默认为本地宝箱)，如果随机获得了宝箱，则存在一个宝箱
	/// </summary>
	/// <value><c>true</c> if is exist; otherwise, <c>false</c>.</value>
	public bool isExist{
		get{
			return boxID != 0;
		}
	}
}

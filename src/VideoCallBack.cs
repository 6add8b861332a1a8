/// <summary>
/// 激励视频结果，作为 EventNameList.OnViewVideo 的参数
/// </summary>
public enum VideoCallBack
{
    Reward,     //看完，发奖励
    Close,      //视频关闭
}

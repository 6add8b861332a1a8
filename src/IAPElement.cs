/// <summary>
/// 当前付费状态下的插屏广告设置
/// </summary>
public class IAPElement
{
    //是否播插屏
    public bool isInterail;
    //第几场开始播
    public int adStart;
    //每几场播一次
    public int adFrame;
}

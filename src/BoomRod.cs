/// <summary>
/// A launcher with no aim or motion: its angle is always 0, play, stop, reset and set-angle do
/// nothing, and its model name is fixed as BoomRod.
/// </summary>
public class BoomRod : ZSBoomAbstract
{
    public override float GetCurrentAngle()
    {
		return 0;
    }
    
	public override void BoomPerformance()
    {
       
    }
	
	public override void ResetData()
    {
		
    }

	public override void SetCurrentAngle(float angle)
    {
		
    }
	
	public override void StopPlay()
    {
		
    }
    protected string GetModelNameUnity()
    {
        return "BoomRod";
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }
}

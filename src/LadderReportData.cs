/*
 * Bundles a ladder report type with its reward into one small value type.
 */
using LocalModels.Bean;

public struct LadderReportData
{
    public LadderReportType _reportType;
    public Ladder_Reward _reportReward;
    public LadderReportData(LadderReportType _type,Ladder_Reward _Reward)
    {
        _reportType = _type;
        _reportReward = _Reward;
    }
}

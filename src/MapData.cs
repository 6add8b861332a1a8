/*
 * Holds map generation state as one object set through the constructor: the current wave, wave id
 * list, created obstacle count and obstacle id.
 */
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// 地图生成进度, 用于复活时重建地图
/// </summary>
public class MapData
{
    public Cannon_wave curCannonWave;
    public List<string> waveIdList;
    public int createObstacleNum;
    public int obstacleId;

    public MapData(Cannon_wave curCannonWave, List<string> waveIdList, int createObstacleNum, int obstacleId)
    {
        this.curCannonWave = curCannonWave;
        this.waveIdList = waveIdList;
        this.createObstacleNum = createObstacleNum;
        this.obstacleId = obstacleId;
    }
}

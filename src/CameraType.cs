/// <summary>
/// 相机跟随方式
/// </summary>
public enum CameraType
{
    /// <summary>
    /// No values are written, so each member's number is its position, from NULL at 0 to
    /// LookRocketExit at 12.
    /// </summary>
    NULL,
    LOOKCANNON,
    LOOKPLAYER,
    LOOKPLAYERSlow,
    SHAKE,
    SHAKEFree,
    SHAkEparent,
    SHAkELaser,
    ChestFollow,
    Ending,
    LookRocketReady,
    LookRocketStay,
    LookRocketExit,
}

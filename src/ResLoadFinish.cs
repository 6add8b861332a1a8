/// <summary>
/// 资源加载完成回调
/// </summary>
public delegate void ResLoadFinish(string path, UnityEngine.Object obj);

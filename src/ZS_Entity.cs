/// <summary>
/// One shared instance per type argument, created with new T() on the first GetEntity call and
/// reused afterwards.
/// </summary>
public class ZS_Entity<T> where T : new()
{
   private static T m_t = default(T);
    public ZS_Entity()
    {
    }

    /// <summary>
    /// 获取单例
    /// </summary>
    public static T GetEntity()
    {
        if (m_t == null)
            m_t = new T();

        return m_t;
    }
}

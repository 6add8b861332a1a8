/// <summary>
/// Registry of data modules keyed by each module's own GetName(). Adding a module also registers
/// its events with the shared ZS_EVENT_MANAGER entity, and GetDataModule casts the stored module to
/// the type the caller asks for.
/// </summary>
public class ZS_DataSystemController : RegisterAble<string, ZS_DATA_INTERFACE>
{
    public ZS_DataSystemController()
    {
    }

    public T GetDataModule<T>(string _dataname)where T:ZS_DATA_INTERFACE
    {
        return (T)GetByKey(_dataname);
    }

    public void AddDataSystem(ZS_DATA_INTERFACE _datasystem)
    {
        Register(_datasystem.GetName(), _datasystem);
        _datasystem.RegisterEvents(ZS_Entity<ZS_EVENT_MANAGER>.GetEntity());
    }

    public void test()
    {

    }
   

    public void RemoveDataSystem(ZS_DATA_INTERFACE _datasystem)
    {
        UnRegister(_datasystem.GetName());

    }
}

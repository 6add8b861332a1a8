/// <summary>
/// Event payload pairing an int event id with an untyped data object.
/// </summary>
public class ZS_EVENTDATA
{
    public int m_eventId;
    public object m_eventObject;

    public ZS_EVENTDATA(int _dataid, object _data)
    {
        m_eventId = _dataid;
        m_eventObject = _data;
    }
}

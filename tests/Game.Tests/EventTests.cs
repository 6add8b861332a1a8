/*
 * Checks two event paths. ZS_EVENT_MANAGER's EventDistribute must reach a data module by the
 * number the event carries. EventDispatcher triggers must reach objects registered through
 * EventRegistrar until they are removed.
 */
using System.Collections.Generic;
using Xunit;

public class EventTests
{
    /// <summary>
    /// Records every ZS_EVENTDATA it is handed, so the test can check the id and payload of each
    /// delivery.
    /// </summary>
    class Receiver : IEventObject
    {
        public List<ZS_EVENTDATA> got = new List<ZS_EVENTDATA>();
        public void OnTriggerEvent(object mValue) { got.Add((ZS_EVENTDATA)mValue); }
    }

    [Fact]
    public void LanguageSentByNameIsKeptByTheModuleRegisteredUnderItsNumber()
    {
        // GameApp joins data modules this way; LanguageDataModule registers the literal 24.
        ZS_DataSystemController data = ZS_Entity<ZS_DataSystemController>.GetEntity();
        // The data controller is a shared entity, so the module is added only when it is absent.
        if (data.GetDataModule<LanguageDataModule>(DataNames.LANGUAGE) == null)
            data.AddDataSystem(new LanguageDataModule());
        LanguageDataModule language = data.GetDataModule<LanguageDataModule>(DataNames.LANGUAGE);
        LanguageType before = language.CurrentLanguage;

        // ReportViewModule names the language event ZS_EVENT_ID.LANGUAGE_CHANGE.
        ZS_Entity<ZS_EVENT_MANAGER>.GetEntity().EventDistribute(new ZS_EVENTDATA((int)ZS_EVENT_ID.LANGUAGE_CHANGE, LanguageType.SPANISH));
        LanguageType after = language.CurrentLanguage;
        // The language is restored before the assert, so a failing assert still leaves the
        // previous language for later tests.
        language.CurrentLanguage = before;

        Assert.Equal(LanguageType.SPANISH, after);
    }

    [Fact]
    public void TriggerEventsReachRegisteredObjectsUnderTheNumberTheyTestUntilRemoved()
    {
        Receiver receiver = new Receiver();
        EventRegistrar.Builder.RegistrarObject(EventNameList.e_PausePlayer, receiver);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, true);
        // The receiver is removed between the two triggers, so the false payload must never
        // arrive; one recorded event is expected.
        EventRegistrar.Builder.RemoveObject(EventNameList.e_PausePlayer, receiver);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_PausePlayer, false);

        // ZSBoomAbstract.OnTriggerEvent and ObstacleBase test this event as 2159.
        ZS_EVENTDATA only = Assert.Single(receiver.got);
        Assert.Equal(2159, only.m_eventId);
        Assert.Equal(true, only.m_eventObject);
    }
}

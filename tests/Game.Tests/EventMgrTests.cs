/*
 * Checks that an event listener hears each dispatch until it is removed, and none after that.
 */
using Xunit;

public class EventMgrTests
{
    [Fact]
    public void AListenerGetsThePayloadUntilItIsRemoved()
    {
        var heard = new System.Collections.Generic.List<string>();
        EventMgr.CoreEventDelegate<string> listener = e => heard.Add(e.Data);

        EventMgr.Instance.AddEventListener(ECoreEventType.LoginFailed, listener);
        EventMgr.Instance.DispatchEvent(new CoreEvent<string>(ECoreEventType.LoginFailed, "first"));
        EventMgr.Instance.RemoveEventListener(ECoreEventType.LoginFailed, listener);
        EventMgr.Instance.DispatchEvent(new CoreEvent<string>(ECoreEventType.LoginFailed, "second"));

        // Only the dispatch made before the removal was heard.
        Assert.Equal(new[] { "first" }, heard);
    }
}

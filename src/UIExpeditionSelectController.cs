/// <summary>
/// Passes a march preview to Resp, which rebuilds the shared mediator from it and broadcasts it
/// through the V_EXPEDITION_SHOW event. SendGoonMarch packs the target coordinates, march type and
/// march id into a marchinfo and sends it with the travel time over the kingdom-map connection.
/// </summary>
public class UIExpeditionSelectController
{
    private UIExpeditionSelectMediator mediator;

    public void SendRequest(march_pre_info pInfo)
    {
        Resp(pInfo);
    }

    private void Resp(march_pre_info pInfo)
    {
        mediator = UIExpeditionSelectMediator.ParseFromResp(pInfo);
        EventMgr.Instance.DispatchEvent(new CoreEvent<UIExpeditionSelectMediator>(ECoreEventType.V_EXPEDITION_SHOW, mediator));
    }

    public void SendGoonMarch(int x, int y, march_Type type, uint marchId,int time)
    {
        marchinfo info = new marchinfo();
        info.TargetX = x;
        info.TargetY = y;
        info.MType = type;
        info.marchID = marchId;
        NetMgr.Instance.UINetKingdomMap.SendGoonMarch(info,time);
    }
}

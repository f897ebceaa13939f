/*
 * Opens the system-mail list through UIMgr with the category as its argument, then hands NetMgr a
 * mail page built here, so the list fills from that answer and not from a real server. The single
 * test checks that there is one row per mail, that each row's markers follow that mail's fields,
 * and that the static list keeps the answer's order.
 */
using System;
using proto.new_message;
using UnityEngine;
using Xunit;

// The mail list opened through UIMgr as the mail box opens a category, fed the page of mails the server answers with.
public class UIEmailReadEnterTests : IDisposable
{
    readonly TestScene scene = new TestScene(false);

    public void Dispose() { scene.Dispose(); }

    [Fact]
    public void EachMailOfTheAnswerGetsARowMarkedUnreadWhileItIs()
    {
        Assert.True(scene.Loaded(), "the start scene did not load its managers and config");
        UIMgr.Instance.Open(EUIPage.UI_Email_ReadEnter, (int)EmailType.system_email);
        Assert.True(scene.Opened(EUIPage.UI_Email_ReadEnter), "the mail list did not load");

        var page = new s2c_get_mail_ex_response { total = 2 };
        page.mail.Add(new MailDataEx { guid = "m1", type = (uint)EmailType.system_email, subType = 1, digest = "{}", state = 1, get = 0, stamp = 1500000000 });
        page.mail.Add(new MailDataEx { guid = "m2", type = (uint)EmailType.system_email, subType = 1, digest = "{}", state = 2, get = 1, stamp = 1500000100 });
        NetMgr.Instance.ProcessReceiveMsg(TestScene.Incoming(message_id.s2c_get_mail_ex_response, page));

        Transform grid = UIMgr.Instance.GetPage(EUIPage.UI_Email_ReadEnter).UIGo.transform.Find("EmailPanel/Grid_All");
        Assert.Equal(2, grid.childCount);
        for (int i = 0; i < 2; i++)
        {
            // A row's unread marker shows while state is 1, and its gift icon while get is 0. So
            // m1 (state 1, get 0) shows both, and m2 (state 2, get 1) shows neither.
            Assert.Equal(page.mail[i].state == 1, grid.GetChild(i).Find("spr_isRead").gameObject.activeSelf);
            Assert.Equal(page.mail[i].get == 0, grid.GetChild(i).Find("Icon_gift").gameObject.activeSelf);
        }
        Assert.Equal(new[] { "m1", "m2" }, UIEmail_ReadEnter.MEnterEmailList.ConvertAll(m => m.email_id));
        // Closing clears the list's static mails and its server listener.
        UIMgr.Instance.Close(EUIPage.UI_Email_ReadEnter);
    }
}

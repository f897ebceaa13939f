using System;
using proto.new_message;
using UnityEngine;
using Xunit;
using static CityPages;

// The chat from the city's chat lines: a message typed and sent, drawn at once and confirmed by the server's echo.
public class ChatTests : IDisposable
{
    readonly TestScene scene = new TestScene(true);

    public void Dispose()
    {
        ChatSytemData.Instance.Rest(); // the chat's messages outlive the scene, as they outlive a restart of the game
        scene.Dispose();
    }

    [Fact]
    public void AMessageSentIsDrawnAndTheEchoConfirmsIt()
    {
        Assert.True(scene.InCity(), "the city was not reached");
        Assert.True(UICamera.Click(Page(EUIPage.UI_MainMenu).Find("Chat").gameObject));
        Assert.True(scene.Opened(EUIPage.UI_ChatSystem), "the chat did not open");
        scene.RunUntil(() => false, 0.2);
        Transform chat = Page(EUIPage.UI_ChatSystem);
        // Typed with an emoji code: the input's label shows the face in its place.
        chat.Find("Bottom/emoji/ExtInput/Input").GetComponent<UIInput>().value = "hello [smile]";
        ChatLabel typed = chat.Find("Bottom/emoji/ExtInput/Input/Label_bg").GetComponent<ChatLabel>();
        Assert.Equal("hello        ", typed.text);
        Assert.Equal("smile", typed.GetComponentInChildren<UISprite>().spriteName); // face_icon's code
        Assert.True(UICamera.Click(chat.Find("Bottom/emoji/Btn_HelpAll").gameObject));
        var sent = TestScene.Sent<c2s_chat_request>(message_id.c2s_chat_request);
        Assert.Equal("hello [smile]", sent.chatContent);
        Transform grid = chat.Find("Mid/DragPanel/Panel/Grid");
        Transform bubble = Array.Find(grid.GetComponentsInChildren<ChatLabel>(true), l => l.text.Contains("hello")).transform.parent;
        Assert.True(bubble.Find("defeat").gameObject.activeSelf, "the bubble was not drawn unconfirmed");
        Assert.True(scene.RunUntil(() => ChatSytemData.Instance.ChatMessageList.Exists(m => m.chatInfo == "hello [smile]"), 5), "the echo did not reach the list");
        Assert.False(bubble.Find("defeat").gameObject.activeSelf, "the echo did not confirm the bubble");
    }
}

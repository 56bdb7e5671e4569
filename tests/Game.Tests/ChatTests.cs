/*
 * Drives the chat panel and the city through a scripted GameRun: each test enters the game, opens
 * a panel, then checks the screen text and the socket requests the run recorded. Screen checks
 * name a path or label followed by the text expected there. A run built with a name such as loner
 * or data-errors plays the same steps against a different set of replies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The chat: channels and sending, red packets, the player menu of a line, the channel filter;
/// and the crowd of online friends in the city.
/// </summary>
public class ChatTests
{
    private static ChatPanel Chat
    {
        get { return BaseMonoBehaviour.main.chatPanel; }
    }

    /// <summary>
    /// Waits for a country-channel line from the replies, so a test only starts once the chat logs
    /// are drawn. On failure, the message carries EngineHost.Look() to show the screen as it was.
    /// </summary>
    private static void OpenChat(GameRun run)
    {
        run.Enter();
        run.Click("ChatPanel");
        Assert.True(run.UntilShows("国战八点开始，准时上线！"), "no country logs\n" + EngineHost.Look());
    }

    [Fact]
    public void ChatSendsOnTheChosenChannelAndAsksForAWhisperTarget()
    {
        using (GameRun run = new GameRun())
        {
            OpenChat(run);
            run.Click("worldBtn");
            Assert.True(run.Shows("list1/grid/leftObject(Clone)/nameTxt: [ff8c26][蜀]☆风之团☆小红[-]"));
            Assert.True(run.Shows("list1/grid/leftObject(Clone)/posTxt: [ffc926]国王[-]"));
            Assert.True(run.Shows("list1/grid/leftObject(Clone)/nameTxt: [ffc926]系统君[-]"));
            run.Type("inputTxt", "大家好");
            run.Click("sendBtn");
            Assert.True(run.UntilShows("list1/grid/leftObject(Clone)/msgTxt: [383838]大家好"));
            Assert.True(run.Until(() => run.Sent("socket Chat.send {\"type\":1,\"msg\":\"大家好\"}")));
            for (int i = 0; i < 20; i++)
            {
                run.Type("inputTxt", "第" + i + "句");
                run.Click("sendBtn");
                Assert.True(run.UntilShows("msgTxt: [383838]第" + i + "句"));
            }
            // Two rows were already shown and 21 lines were sent, which makes 23, so expecting 21
            // pins the world list at no more than 21 rows.
            Assert.Equal(21, Chat.list1.Length());

            // With no whisper target chosen, the private tab only shows a notice. After the notice
            // is dismissed, sending is refused with a prompt for a target.
            run.Click("priBtn");
            Assert.True(run.Shows("指定私聊对象后才能在私聊频道发言。"));
            run.Click("okBtn");
            run.Type("inputTxt", "在吗");
            run.Click("sendBtn");
            Assert.True(run.Shows("您想跟谁说话呢？"));
            // The request is given only up to its type, so this check covers any type 3 send,
            // whatever its text.
            Assert.False(run.Sent("socket Chat.send {\"type\":3"));
        }
    }

    [Fact]
    public void CountryAndOrderChannelsNeedACountryAndAnOrder()
    {
        // The loner replies give neither a country nor a knight order, so both tabs answer with a
        // notice and no country log request goes out.
        using (GameRun run = new GameRun("loner"))
        {
            run.Enter();
            run.Click("ChatPanel");
            Assert.True(run.UntilShows("[ff8c26][蜀]☆风之团☆小红[-]"));
            run.Click("familyBtn");
            Assert.True(run.Shows("加入国家之后才能在国家频道发言！"));
            run.Click("okBtn");
            run.Click("knightBtn");
            Assert.True(run.Shows("加入骑士团之后才能在骑士团频道发言！"));
            Assert.False(run.Sent("socket Chat.logs {\"type\":\"2\"}"));
        }
    }

    [Fact]
    public void RedPacketIsGrabbedAndOnesOwnShared()
    {
        using (GameRun run = new GameRun())
        {
            OpenChat(run);
            Assert.True(run.Shows("redDescTxt: [ff8c26]小红[-][FFFFFF]\\n分享的月卡红包"));
            Assert.True(run.Shows("redNumTxt: 红包分享(1)"));
            // Grabbing hides the packet, sends the packet id, and the reply lifts gold to 588.
            run.Click("redPacket");
            Assert.True(run.Until(() => !Chat.redPacket.activeSelf));
            Assert.True(run.Until(() => run.Sent("socket Chat.recvredpacket {\"type\":2,\"id\":\"rp1\"}")));
            Assert.True(run.UntilShows("goldTxt: 588"));
            run.Click("sendRedBtn");
            // A system-given packet is refused for world chat. Confirming shares it to list2 as a
            // system line and sends sendredpacket.
            Assert.True(run.Shows("本首充红包由系统赠送,只能分享到国家频道或者骑士团频道"));
            run.Click("okBtn");
            Assert.True(run.UntilShows("list2/grid/leftObject(Clone)/msgTxt: [383838]勇者分享了一个首充红包，快来抢吧！"));
            Assert.True(run.Until(() => run.Sent("socket Chat.sendredpacket {\"type\":2}")));
            // A system line has no player behind it: its menu offers nothing.
            run.Click("list2/grid/leftObject(Clone)");
            Assert.True(run.Shows("btn1 (disabled)"));
        }
    }

    [Fact]
    public void RedPacketAlreadyTakenSaysSo()
    {
        using (GameRun run = new GameRun("data-errors"))
        {
            OpenChat(run);
            run.Click("redPacket");
            Assert.True(run.UntilShows("该红包已经被抢完啦!"));
        }
    }

    [Fact]
    public void PlayerMenuWhispersShowsProfileBefriendsAndBlocks()
    {
        using (GameRun run = new GameRun())
        {
            OpenChat(run);
            // The knight tab's list4 holds a line by player 10003. The row is clicked before each
            // button, so the menu is opened anew for every action.
            run.Click("knightBtn");
            Assert.True(run.Shows("list4/grid/leftObject(Clone)/msgTxt: [383838]骑士团今晚集合"));
            run.Click("list4/grid/leftObject(Clone)");
            run.Click("btn3");
            Assert.True(run.UntilShows("添加成功！"));
            Assert.True(run.Until(() => run.Sent("socket Friend.addFriend {\"uid\":\"10003\"}")));
            run.Click("list4/grid/leftObject(Clone)");
            run.Click("btn4");
            Assert.True(run.UntilShows("他已经在你的黑名单里了！"));
            run.Click("list4/grid/leftObject(Clone)");
            run.Click("btn2");
            Assert.True(run.UntilShows("playerInfoPanel/levelTxt: Lv.20"));
            run.Click("playerInfoPanel/closeBtn");
            run.Click("list4/grid/leftObject(Clone)");
            // Whisper takes its target from the row, so the next send goes out as type 3 with the
            // uid and lands in list3.
            run.Click("btn1");
            Assert.True(run.Shows("priTxtName: [ff8c26]小红[-]"));
            run.Type("inputTxt", "你好");
            run.Click("sendBtn");
            Assert.True(run.UntilShows("list3/grid/leftObject(Clone)/nameTxt: 你对 [ff8c26][蜀]小红[-]说："));
            Assert.True(run.Until(() => run.Sent("socket Chat.send {\"type\":3,\"msg\":\"你好\",\"uid\":\"10003\"}")));
        }
    }

    [Fact]
    public void ChannelFilterKeepsAtLeastOneChannel()
    {
        using (GameRun run = new GameRun())
        {
            OpenChat(run);
            run.Click("chatEditBtn");
            // Each click toggles a box, and these four clicks leave none checked, which submit
            // refuses.
            run.Click("checkBox1");
            run.Click("checkBox2");
            run.Click("checkBox3");
            run.Click("checkBox4");
            run.Click("submitBtn");
            Assert.True(run.Shows("[FF0000]至少保留一个频道"));
            // Re-checking box 2 alone sends types "2", and that choice is still there on
            // reopening.
            run.Click("checkBox2");
            run.Click("submitBtn");
            Assert.True(run.Until(() => run.Sent("socket Chat.all {\"types\":\"2\"}")));
            run.Click("chatEditBtn");
            Assert.True(run.Shows("checkBox2 = true"));
            Assert.True(run.Shows("checkBox1 = false"));
        }
    }

    [Fact]
    public void CityShowsOnlineFriendsInACrowdOfForty()
    {
        using (GameRun run = new GameRun())
        {
            run.Enter();
            run.Click("CityPanel");
            Assert.True(run.UntilShows("nameTxt: [蜀]小红"));
            // The crowd always holds 40 avatars, whatever the number of online friends in the
            // reply.
            Assert.True(run.Until(() => run.Sent("socket Friend.online {}")));
            Assert.True(run.Shows("nameTxt: 阿强"));
            Assert.Equal(40, BaseMonoBehaviour.main.cityPanel.GetComponentsInChildren<CityAvatar>().Length);
        }
    }
}

/*
 * Exercises the withdraw screen and what leads into it: picking an item, the identity form, WeChat
 * binding, the shared packet, and withdraw results the server hands back at start-up.
 * withdrawScreen brings a fresh game to the withdraw screen, claiming the 0.5 yuan daily packet
 * when it is offered. Each test then clicks through dialogs and checks the screen, the console
 * output, the log and the server account. Balances map to points at 1000 per yuan.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WithdrawTests
{
    /// <summary>
    /// The game screen with the daily packet (0.5元) claimed, then the withdraw screen open.
    /// </summary>
    private static TestGame withdrawScreen(System.Action<GameServer.Account> account = null)
    {
        TestGame game = new TestGame(account);
        game.untilShown("第1关");
        // The extra second gives the daily packet dialog time to appear, and it is claimed only if
        // it is on screen.
        game.wait(1);
        if (game.show().Contains("DailyRedbagInfoDialog"))
        {
            game.run("click DailyRedbagInfoDialog.OnGetClicked");
            game.untilShown("dialog: RedbagInThePocketDialog");
            game.run("click RedbagInThePocketDialog.OnCloseClicked");
        }
        game.run("click FightWindowController.onMoneyButtonClicked");
        game.untilShown("WithdrawItemWidget(Clone)/textMoney: 50元");
        // The caller owns the returned game and disposes it.
        return game;
    }

    private static void bindIdentity(TestGame game, string id)
    {
        game.run("type WithdrawBindUserinfoWidget.inputFieldName 张三");
        // After typing, each field's end-edit handler is clicked before the form is submitted.
        game.run("click WithdrawBindUserinfoWidget.onNameEndEdit");
        game.run("type WithdrawBindUserinfoWidget.inputFieldIDCardNumber " + id);
        game.run("click WithdrawBindUserinfoWidget.onIdEndEdit");
        game.run("click WithdrawBindUserinfoWidget.onSubmitButtonClicked");
        game.wait(1);
    }

    [Fact]
    public void theNoviceItemIsWithdrawnAfterEachCheckInOrder()
    {
        using TestGame game = withdrawScreen();
        Assert.Contains("txtWithdrawMoney: 可提现金额:0.5元", game.show());
        // Submitting with no item selected only raises a toast.
        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        Assert.Contains("toast: 请选择一个提现金额", game.output.ToString());

        // The second item leads to the insufficient-balance tip, and confirming that tip closes
        // the withdraw screen.
        game.run("click WithdrawItemWidget#2.onWithdrawItemClicked");
        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        game.untilShown("txtTitle: 余额不足");
        game.run("click TipsDialog.btnOk");
        game.wait(1);
        Assert.DoesNotContain("WithdrawMainDialog", game.show());

        game.run("click FightWindowController.onMoneyButtonClicked");
        game.untilShown("WithdrawItemWidget(Clone)/textMoney: 50元");
        // The first item leads to the identity form on submit.
        game.run("click WithdrawItemWidget.onWithdrawItemClicked");
        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        game.untilShown("dialog: WithdrawBindUserinfoWidget");
        bindIdentity(game, "11010519491231002X");
        Assert.Contains("toast: 个人信息绑定成功", game.output.ToString());
        // Neither the ID number nor the name typed into the form may appear in the game log.
        Assert.DoesNotContain("11010519491231002X", game.log);
        Assert.DoesNotContain("张三", game.log);
        Assert.DoesNotContain("WithdrawBindUserinfoWidget", game.show());

        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        // The next submit asks for a WeChat binding, and confirming it binds the account.
        game.untilShown("为了您能安全收到奖励，需要您先绑定实名认证后的微信账号");
        game.wait(0.1f);
        game.run("click TipsDialog.btnOk");
        game.untilShown("wechatBindTips: 已绑定");

        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        // The third submit succeeds. The balance drops from 500 to 200 points, so this item cost
        // 300, and the account marks the novice item used. Reopening the screen shows it as
        // already claimed.
        game.untilShown("txtTitle: 操作成功");
        game.run("click TipsDialog.btnOk");
        game.untilShown("textMoney: 0.2元");
        Assert.DoesNotContain("WithdrawMainDialog", game.show());
        Assert.Equal(200, game.account.point);
        Assert.True(game.account.noviceItemUsed);

        game.run("click FightWindowController.onMoneyButtonClicked");
        game.untilShown("textSpecial: 已领取");
        game.run("click WithdrawMainDialog.onBackButtonClicked");
        Assert.DoesNotContain("WithdrawMainDialog", game.show());
    }

    [Fact]
    public void aFailedItemFetchIsRetriedAfterAPause()
    {
        using TestGame game = withdrawScreen();
        string itemsUrl = HttpUtils.HTTP_USER_WITHDRAW_ITEMS;
        // The items URL is swapped for an unreachable one and restored afterwards, since the
        // static value outlives this test.
        HttpUtils.HTTP_USER_WITHDRAW_ITEMS = "http://127.0.0.1:1/";
        game.run("click WithdrawMainDialog.onBackButtonClicked");
        game.run("click FightWindowController.onMoneyButtonClicked");
        game.wait(1);
        // Within a second there is exactly one request to the bad URL. Once the URL is restored, a
        // later retry loads the screen.
        Assert.Single(game.log.Split('\n'), line => line.Contains("buildGetWebRequest URL:http://127.0.0.1:1/"));
        HttpUtils.HTTP_USER_WITHDRAW_ITEMS = itemsUrl;
        game.untilShown("txtWithdrawMoney: 可提现金额:0.5元");
    }

    [Fact]
    public void theIdentityFormNeedsBothFieldsAndAValidIdNumber()
    {
        using TestGame game = withdrawScreen();
        game.run("click WithdrawItemWidget.onWithdrawItemClicked");
        game.run("click WithdrawMainDialog.onSubmitButtonClicked");
        game.untilShown("dialog: WithdrawBindUserinfoWidget");
        game.run("click WithdrawBindUserinfoWidget.onAgreementClicked");
        // The agreement link opens the privacy policy in the browser.
        Assert.Contains("browser: " + Constants.PRIVACY_POLICY, game.output.ToString());

        game.run("type WithdrawBindUserinfoWidget.inputFieldName 张三");
        game.run("click WithdrawBindUserinfoWidget.onNameEndEdit");
        game.run("click WithdrawBindUserinfoWidget.onSubmitButtonClicked");
        game.wait(1);
        // With the ID field empty, submitting sends no bind/realname request.
        Assert.DoesNotContain("bind/realname", game.log);

        // This ID differs from the accepted one only in its last character and is rejected. The
        // error toast shows, the form stays open and the account gets no realNameType.
        bindIdentity(game, "110105194912310021");
        Assert.Contains("toast: 个人信息绑定错误，请核验相关信息并重新绑定", game.output.ToString());
        Assert.Contains("dialog: WithdrawBindUserinfoWidget", game.show());
        Assert.Null(game.account.realNameType);
    }

    [Fact]
    public void bindingWechatMarksItBoundAndPutsThePortraitOnTheGameScreen()
    {
        using TestGame game = withdrawScreen();
        Assert.Contains("wechatBindTips: 去绑定", game.show());
        game.run("click WithdrawMainDialog.onBindWechatClicked");
        game.untilShown("wechatBindTips: 已绑定");
        Assert.Contains("toast: 微信绑定成功", game.output.ToString());
        // The first binding stores the test server's WeChat account, and a second click must not
        // raise the already-bound toast.
        Assert.Equal("wx_player", game.account.wechatAccount);

        game.run("click WithdrawMainDialog.onBindWechatClicked");
        game.wait(1);
        Assert.DoesNotContain("账号已绑定微信", game.output.ToString());

        game.run("click WithdrawMainDialog.onBackButtonClicked");
        // Back on the game screen the WeChat portrait is shown, 64 pixels wide.
        game.untilShown("imgPortrait: avatar.png");
        Assert.Equal(64, game.find<FightWindowController>().imgPortrait.sprite.texture.width);
    }

    [Theory]
    [InlineData(402, "toast: 微信已绑定其他账号")]
    [InlineData(403, "toast: 获取微信授权失败")]
    [InlineData(405, "toast: 账号已绑定微信")]
    public void aRefusedWechatBindingShowsItsToast(int code, string toast)
    {
        using TestGame game = withdrawScreen();
        // For 402, another device already holds the same WeChat account. For 405, this account is
        // already bound to a different one. For 403, the login listener's success callback is
        // invoked directly with an empty argument. In every case the toast shows and the screen
        // stays unbound.
        if (code == 402)
        {
            GameServer.State state = game.server.load();
            state.users["other-device"] = new GameServer.Account { wechatAccount = "wx_player" };
            game.server.save(state);
        }
        if (code == 405)
        {
            game.edit(user => user.wechatAccount = "wx_elsewhere");
        }
        WithdrawMainDialog dialog = game.find<WithdrawMainDialog>();
        if (code == 403)
        {
            new WXLoginListener(dialog).Invoke("onLoginSuccess", new object[] { "" });
        }
        else
        {
            game.run("click WithdrawMainDialog.onBindWechatClicked");
        }
        game.until(() => game.output.ToString().Contains(toast));
        Assert.Contains("wechatBindTips: 去绑定", game.show());
    }

    [Fact]
    public void aSharedPacketIsClaimedAndOfferedAgainWhileUnclaimed()
    {
        using TestGame game = withdrawScreen();
        // Sharing opens the shared packet dialog. Opening it adds 0.1 yuan to 0.5, giving 600
        // points, and clears the stored share packet.
        game.run("click WithdrawMainDialog.onShareClicked");
        game.untilShown("dialog: SharedRedbagTipsDialog");
        Assert.Contains("share: ", game.output.ToString());
        game.run("click SharedRedbagTipsDialog.onOpenClicked");
        game.untilShown("txtYue: 当前余额:0.6元");
        Assert.Contains("txtRedbagMoney: 0.1元", game.show());
        Assert.Equal(600, game.account.point);
        Assert.Null(Prefmanager.get().getShareRedbag());

        game.run("click RedbagInThePocketDialog.OnCloseClicked");
        game.run("click WithdrawMainDialog.onShareClicked");
        game.untilShown("dialog: SharedRedbagTipsDialog");
        // The dialog is closed unclaimed and the game restarted; the money button then opens the
        // shared packet dialog again.
        game.run("click SharedRedbagTipsDialog.onCloseClicked");
        game.start();
        game.untilShown("第1关");
        game.run("click FightWindowController.onMoneyButtonClicked");
        game.untilShown("dialog: SharedRedbagTipsDialog");
    }

    [Theory]
    [InlineData("invalid", "经审核您提交的身份信息不一致")]
    [InlineData("inconsistent_with_wechat", "在打款过程中遇到异常情况，请稍后重试")]
    public void aCode21ResultShowsItsTipOnce(string realNameType, string tip)
    {
        using TestGame game = new TestGame(user =>
        {
            // The account starts with a code 21 withdraw result for 300 points, and the tip shown
            // depends on realNameType. After OK the stored result is cleared, and a repeated
            // checkUserState shows no tip.
            user.realNameType = realNameType;
            user.cwr.Add(new GameServer.WithdrawResult { amount = 300, code = 21 });
        });
        game.untilShown(tip);
        game.wait(0.1f);
        game.run("click TipsDialog.btnOk");
        game.wait(1);
        Assert.Null(Prefmanager.get().getUserInfo().cwr);
        game.find<FightWindowController>().checkUserState();
        game.wait(1);
        Assert.DoesNotContain("dialog: TipsDialog", game.show());
    }

    [Fact]
    public void aCode41ResultShowsTheSystemErrorTipAndStays()
    {
        using TestGame game = new TestGame(user => user.cwr.Add(new GameServer.WithdrawResult { amount = 300, code = 41 }));
        game.untilShown("dialog: TipsDialog");
        Assert.Contains("txtTitle: 本地时间异常", game.show());
        game.wait(0.1f);
        game.run("click TipsDialog.btnOk");
        game.wait(1);
        game.find<FightWindowController>().checkUserState();
        game.untilShown("dialog: TipsDialog");
    }
}

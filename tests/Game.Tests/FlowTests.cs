// Tests of the game flow classes in src (StateMachine and its states, Scheduler, Schedule,
// TopStatusUIMgr, RewardTools), driven through the player stand-in and the server stand-ins.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Script.Common;
using StandIn.Player;
using StandIn.Servers;
using UnityEngine;
using Xunit;

[Collection("Player")]
public class FlowTests : IDisposable
{
    private readonly string data = Path.Combine(Path.GetTempPath(), "flow-test-" + Guid.NewGuid().ToString("N"));
    private readonly string save = Path.Combine(Path.GetTempPath(), "flow-save-" + Guid.NewGuid().ToString("N"));
    private readonly ServerHost host = new ServerHost();
    private readonly StringWriter log = new StringWriter();
    private readonly GamePlayer player;

    public FlowTests()
    {
        string source = Path.Combine(AppContext.BaseDirectory, "data");
        foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(data, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        host.Start(0, data);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", host.BaseUrl);
        Environment.SetEnvironmentVariable("UPDATE_SERVER_URL", host.BaseUrl);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", save);
        player = new GamePlayer(log);
    }

    public void Dispose()
    {
        host.Stop();
        Directory.Delete(data, true);
        if (Directory.Exists(save)) Directory.Delete(save, true);
    }

    private bool Shows(string prefix)
    {
        return player.Show().Any(l => l.StartsWith(prefix));
    }

    [Fact]
    public void BootRunsLogoUpdateCheckAndLoginToTheMenu()
    {
        player.Boot();
        player.Wait(3f);
        // The update check has fetched the list and the files it names into the save folder.
        Assert.Contains("更新完成，进入游戏", log.ToString());
        Assert.True(File.Exists(Path.Combine(save, "SXParkour/Assetbundles/Editor/AssetsList.xml")));

        player.Wait(5f);
        Assert.True(Shows("click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton"));
        Assert.False(Shows("label UISystem/Root/LoginUI"));
        Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
        // The login started the three-day character gift countdown.
        float left = Schedule<string>.GetRemainTime("CharGift");
        Assert.InRange(left, 3 * 24 * 3600 * 1000f - 20000f, 3 * 24 * 3600 * 1000f);
    }

    [Fact]
    public void TopStatusBarShowsSavedCurrencyAndRunsTheScreensBackButton()
    {
        player.Boot();
        player.Wait(8f);
        PlayerModule.Instance.HandleGold(1234, true);
        PlayerModule.Instance.HandleDiamond(56, true);
        int gold = PlayerModule.Instance.GetGold();
        int diamond = PlayerModule.Instance.GetDiamond();
        player.Click("UISystem/Root/MenuUI/Menu/BottomBar/LotteryButton");
        player.Wait(2f);
        Assert.True(Shows("label UISystem/Root/TopStatusUI/Main/Gold/Value: " + gold));
        Assert.True(Shows("label UISystem/Root/TopStatusUI/Main/Diamond/Value: " + diamond));
        // The lottery has no way to the recharge shop.
        Assert.False(Shows("click UISystem/Root/TopStatusUI/Main/RechargeButton"));

        player.Click("UISystem/Root/TopStatusUI/Main/BackButton");
        player.Wait(2f);
        Assert.False(UISystem.Instance.IsOpening(LotteryUI.UIName));
    }

    [Fact]
    public void SchedulerTimersFireOnTimeAndAreRemovedByAnEqualDelegate()
    {
        player.Boot();
        var calls = new List<string>();
        Scheduler.Instance.AddTimer(0.1f, false, () => calls.Add("once"));
        Scheduler.Instance.AddTimer(0.1f, true, new Counter(calls).Tick);
        Scheduler.Instance.AddTimer(0.1f, false, new Counter(calls).Removed);
        player.Wait(0.05f);
        Assert.Empty(calls);
        player.Wait(0.31f);
        Assert.Equal(1, calls.Count(c => c == "once"));
        Assert.InRange(calls.Count(c => c == "tick"), 3, 4);
        Assert.Equal(1, calls.Count(c => c == "removed"));

        var counter = new Counter(calls);
        Scheduler.Instance.AddTimer(0.1f, true, counter.Tick);
        Scheduler.Instance.RemoveTimer(counter.Tick);
        int ticks = calls.Count(c => c == "tick");
        player.Wait(0.5f);
        Assert.InRange(calls.Count(c => c == "tick") - ticks, 4, 6); // only the first looping timer
    }

    [Fact]
    public void ScheduleCountsDownLoopsAndIsSharedByName()
    {
        player.Boot();
        var ends = new List<int>();
        ScheduleData<int> data = Schedule<int>.Schedule_CD("Test", 1000f, t => ends.Add(t), 7, ScheduleUpdateType.DeciSecond);
        data.IsLoop = true;
        data.LoopTime = 1;
        player.Wait(0.5f);
        Assert.InRange(Schedule<string>.GetRemainTime("Test"), 400f, 600f);
        player.Wait(0.7f);
        Assert.Equal(new[] { 7 }, ends);
        player.Wait(1.2f);
        Assert.Equal(new[] { 7, 7 }, ends);
        Assert.Equal(0f, Schedule<string>.GetRemainTime("Test"));
    }

    [Fact]
    public void RewardToolsGrantsAndNamesEachKindOfReward()
    {
        player.Boot();
        player.Wait(8f);
        int gold = PlayerModule.Instance.GetGold();
        int magnets = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet);
        var rewards = new Dictionary<string, RewardInfo>();
        rewards.Add("gold", new RewardInfo { type = "gold", num = 100 });
        rewards.Add("Magnet", new RewardInfo { type = "Magnet", num = 2 });
        RewardTools.AddRewardInfo(rewards);
        Assert.Equal(gold + 100, PlayerModule.Instance.GetGold());
        Assert.Equal(magnets + 2, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
        Assert.Equal(LanguageManager.Instance.XMLGetText("Currency_Gold"), RewardTools.GetSingleRewardName("Gold"));
        Assert.False(string.IsNullOrEmpty(RewardTools.GetSingleRewardName("Magnet")));
        Assert.NotEqual("MagnetFragment", RewardTools.GetSingleRewardName("MagnetFragment"));
    }

    private class Counter
    {
        private readonly List<string> calls;
        public Counter(List<string> calls) { this.calls = calls; }
        public void Tick() { calls.Add("tick"); }
        public void Removed() { calls.Add("removed"); }
    }
}

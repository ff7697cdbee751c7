using System.Collections.Generic;
using System.Linq;
using Assets.Script.Common;
using Xunit;

namespace Game.Tests
{
    // Timers, countdowns and rewards that the screens rest on.
    public class FlowTests
    {
        [Fact]
        public void SchedulerTimersFireOnTimeAndAreRemovedByAnEqualDelegate()
        {
            using (var game = new GameSession())
            {
                var calls = new List<string>();
                Scheduler.Instance.AddTimer(0.1f, false, () => calls.Add("once"));
                Scheduler.Instance.AddTimer(0.1f, true, new Counter(calls).Tick);
                Scheduler.Instance.AddTimer(0.1f, false, new Counter(calls).Removed);
                game.Player.Wait(0.05f);
                Assert.Empty(calls);
                game.Player.Wait(0.31f);
                Assert.Equal(1, calls.Count(c => c == "once"));
                Assert.InRange(calls.Count(c => c == "tick"), 3, 4);
                Assert.Equal(1, calls.Count(c => c == "removed"));

                var counter = new Counter(calls);
                Scheduler.Instance.AddTimer(0.1f, true, counter.Tick);
                Scheduler.Instance.RemoveTimer(counter.Tick);
                int ticks = calls.Count(c => c == "tick");
                game.Player.Wait(0.5f);
                Assert.InRange(calls.Count(c => c == "tick") - ticks, 4, 6); // only the first looping timer
            }
        }

        [Fact]
        public void ScheduleCountsDownLoopsAndIsSharedByName()
        {
            using (var game = new GameSession())
            {
                var ends = new List<int>();
                ScheduleData<int> data = Schedule<int>.Schedule_CD("Test", 1000f, t => ends.Add(t), 7, ScheduleUpdateType.DeciSecond);
                data.IsLoop = true;
                data.LoopTime = 1;
                game.Player.Wait(0.5f);
                Assert.InRange(Schedule<string>.GetRemainTime("Test"), 400f, 600f);
                game.Player.Wait(0.7f);
                Assert.Equal(new[] { 7 }, ends);
                game.Player.Wait(1.2f);
                Assert.Equal(new[] { 7, 7 }, ends);
                Assert.Equal(0f, Schedule<string>.GetRemainTime("Test"));
            }
        }

        [Fact]
        public void RewardToolsGrantsAndNamesEachKindOfReward()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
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
        }

        private class Counter
        {
            private readonly List<string> calls;
            public Counter(List<string> calls) { this.calls = calls; }
            public void Tick() { calls.Add("tick"); }
            public void Removed() { calls.Add("removed"); }
        }
    }
}

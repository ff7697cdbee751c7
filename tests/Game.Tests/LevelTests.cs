/*
 * Plays the level map and missions on a fresh save: a real run through the first mission, chapter
 * unlocking by stars, a level's condition panel, star rewards, the gift bag and the mission star
 * rules. Stars are mostly written straight through MissionModule, which keeps each mission's best.
 * Progress is read back from map labels, from whether lock and star objects are active, and from
 * the module after reboots.
 */
using System.Linq;
using Assets.Script.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Levels and missions: the chapter map, a level's conditions, the goals in a run, stars and star rewards.
    public class LevelTests
    {
        const string Map = "UISystem/Root/SelectLevelUI/";
        const string Condition = "UISystem/Root/LevelConditionUI/LevelCondition/";

        /// <summary>
        /// Goes from the menu through character select to the map, waiting for each screen to open;
        /// the menu must be showing first.
        /// </summary>
        static void OpenMap(GameSession game)
        {
            game.Player.Click("UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton");
            game.Player.Wait(3f);
            game.Player.Click("UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn");
            game.Player.Wait(5f);
        }

        // Stars saved as a finished run saves them (the game's own result path).
        static void SaveStars(int chapter, int missions, int star)
        {
            // Missions 1 to the given number all get the same star count. A lower count doesn't
            // replace a saved best, so calling again with more missions only adds stars to the new
            // ones.
            for (int m = 1; m <= missions; m++)
                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(chapter, m), star);
        }


        [Fact]
        public void ARealRunEarnsStarsThatShowOnTheMapAndUnlockTheNextMission()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                OpenMap(game);
                // The click is taken, but mission 2 is still locked, so only a prompt shows and no
                // condition panel opens.
                Assert.True(game.Player.Click(Map + "Scroll View/UIGrid/LevelItem02"));
                Assert.Equal("通关上一关卡解锁", game.Label("PromptText(Clone)"));
                Assert.False(UISystem.Instance.IsOpening(LevelConditionUI.UIName));

                game.Player.Click(Map + "Scroll View/UIGrid/LevelItem01");
                game.Player.Wait(2f);
                // Mission 1 gives one star per 10 coins: the first at 10, the second at 20, and 30
                // for the full goal.
                Assert.Equal("收集10个金币就能获得1星奖励", game.Label("QuestTitle/CurrentGold"));
                game.Player.Click(Condition + "EnterGame");
                Assert.Equal("30个金币", game.Label("LevelGoal/Info/GoalBg/Value"));
                // The first coins lie in the middle lane, the next ones in the left lane.
                game.Run("wait 3.8", "swipe left", "wait 1.5");
                // The on-screen count tracks the run's CollectCurrency events; the star markers
                // Fg_01 and Fg_02 are active exactly when that count reaches 10 and 20.
                int coins = GameEvent.GetEventCount("CollectCurrency");
                Assert.Equal(coins.ToString(), game.Label("EvaluateStar/Num"));
                Assert.Equal(coins >= 10, GameSession.Active("UISystem/Root/GameLevelUI/Game/EvaluateStar/Star/Fg_01"));
                Assert.Equal(coins >= 20, GameSession.Active("UISystem/Root/GameLevelUI/Game/EvaluateStar/Star/Fg_02"));
                // Twenty more coins, counted as the run's pick-ups count them: at least two stars.
                GameEvent.OnAddEvent("CollectCurrency", 20);
                // One frame after the events are added, the second marker must already be lit.
                game.Player.Step();
                Assert.True(GameSession.Active("UISystem/Root/GameLevelUI/Game/EvaluateStar/Star/Fg_02"));
                // Waits up to 60 seconds for the result screen. The saved best then equals the
                // mission's star from the run's events, and it is at least 2, since 20 coins were
                // added.
                for (int i = 0; i < 60 && !UISystem.Instance.IsOpening(MissionResultUI.UIName); i++) game.Player.Wait(1f);
                int star = MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar;
                Assert.Equal(MissionModule.GetInstance().GetMissionData(1, 1).GetStar(), star);
                Assert.True(star >= 2);

                // Clicks continue once a second, at most ten times, until the menu is back.
                for (int i = 0; i < 10 && !UISystem.Instance.IsOpening(MenuUI.UIName); i++)
                    game.Run("wait 1", "click UISystem/Root/MissionResultUI/FallObject/ButtonContinue");
                game.Player.Wait(2f);
                OpenMap(game);
                // With stars only on mission 1, the chapter total equals its star. Mission 2's
                // UnLock object goes inactive while mission 3's stays active, so UnLock shows on
                // missions still locked.
                Assert.Equal(star.ToString(), game.Label("Scene_01/Bg_02/Explain/Star/Value"));
                Assert.False(GameSession.Active(Map + "Scroll View/UIGrid/LevelItem02/UnLock"));
                Assert.True(GameSession.Active(Map + "Scroll View/UIGrid/LevelItem03/UnLock"));

                // A worse result keeps the best; the save holds it across a restart.
                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(1, 1), 1);
                game.Player.Boot();
                game.Run("wait 8");
                // Mission 1 is the only one with stars, so the total also equals its best.
                Assert.Equal(star, MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar);
                Assert.Equal(star, MissionModule.GetInstance().GetTotalStar());
            }
        }
        [Fact]
        public void TheMapScrollsAndOpensOnlyReachedChaptersThenLeadsOut()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                // A returning player: the map's tips seen, chapter 1 all but done (27 stars, its last mission none).
                foreach (int tip in new[] { 102, 106, 15, 16, 17, 18, 120 }) PlayerModule.Instance.SetTutorialRecord(tip);
                // Nine missions at 3 give 27 stars, enough for chapter 2's 24, but mission 10 is
                // unplayed.
                SaveStars(1, 9, 3);
                OpenMap(game);
                float z = LevelPoint.mainCamera.transform.localPosition.z;
                // Swiping up moves the map camera to a smaller local z.
                game.Run("swipe up", "wait 0.5");
                Assert.True(LevelPoint.mainCamera.transform.localPosition.z < z);

                // Chapter 2 doesn't open: the prompt also asks for the last chapter finished. The
                // map stays on chapter 1, whose mission 10 is open (UnLock inactive).
                Assert.True(game.Player.Click(Map + "SelectScene/Scene_02/Bg_03"));
                Assert.Equal("获得24颗星星且通关上一章解锁", game.Label("PromptText(Clone)"));
                Assert.Equal(1, UISystem.Instance.selectLevelUIMgr.getScene());
                Assert.False(GameSession.Active(Map + "Scroll View/UIGrid/LevelItem10/UnLock"));

                // Missions 1 to 9 keep their 3 stars and mission 10 gets 1, for 28, which finishes
                // chapter 1.
                SaveStars(1, 10, 1);
                game.Run("click " + Map + "Top/ExitBtn", "wait 2");
                Assert.True(UISystem.Instance.IsOpening(CharacterSelectUI.UIName));
                game.Run("click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5");
                // The map opens on the newest chapter reached.
                Assert.Equal(2, UISystem.Instance.selectLevelUIMgr.getScene());
                // Chapter 2 is titled 开心超市 and chapter 1 幸福街道. The isFirstEnterMap entry at index
                // 1 is false after this entry, and chapter 2's mission 2 is still locked.
                Assert.Equal("开心超市", game.Label("Top/SceneTitle/Value"));
                Assert.False(GlobalConst.isFirstEnterMap[1]);
                Assert.Equal("28", game.Label("Scene_01/Bg_01/Explain/Star/Value"));
                Assert.True(GameSession.Active(Map + "Scroll View/UIGrid/LevelItem02/UnLock"));
                game.Run("click " + Map + "SelectScene/Scene_01/Bg_01", "wait 2");
                Assert.Equal(1, UISystem.Instance.selectLevelUIMgr.getScene());
                Assert.Equal("幸福街道", game.Label("Top/SceneTitle/Value"));
                // 48 stars and chapter 2 done: chapter 3 opens with its ten missions.
                SaveStars(2, 10, 2);
                // Clicking chapter 3's background switches to it at once, and its tenth mission
                // item shows 10.
                game.Run("click " + Map + "SelectScene/Scene_03/Bg_03", "wait 2");
                Assert.Equal("幸福社区", game.Label("Top/SceneTitle/Value"));
                Assert.Equal("10", game.Label("UIGrid/LevelItem10/Value"));

                // Endless mode is entered from the map's top bar and switches to the in-game
                // screen within four seconds.
                Assert.True(game.Player.Click(Map + "Top/EnterEndlessBtn"));
                game.Player.Wait(4f);
                Assert.Equal(ParkourMode.Endless, ModeSelector.GetInstance().Mode);
                Assert.True(UISystem.Instance.IsOpening(GameUI.UIName));
            }
        }

        [Fact]
        public void ALevelsConditionsShowItsNextGoalAndBestStarsAndLeadToIntensifyAndBack()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                foreach (int tip in new[] { 102, 106, 15, 16, 17, 18, 120 }) PlayerModule.Instance.SetTutorialRecord(tip);
                // Mission 1 has 3 stars and mission 2 has one, so mission 2 is open and its panel
                // states the 2-star goal.
                SaveStars(1, 1, 3);
                SaveStars(1, 2, 1);
                OpenMap(game);
                game.Run("click " + Map + "Scroll View/UIGrid/LevelItem02", "wait 1");
                Assert.Equal("躲过6个障碍就能获得2星奖励", game.Label("QuestTitle/CurrentGold"));
                // Star backgrounds are hidden for stars earned: with one star Bg_01 is off and
                // Bg_02 is on.
                Assert.Equal("2", game.Label("UpBg/Level/Value_02"));
                Assert.False(GameSession.Active(Condition + "UpBg/Star/Bg_01"));
                Assert.True(GameSession.Active(Condition + "UpBg/Star/Bg_02"));

                // Intensify replaces the map; BackButton closes it and brings back the map with
                // the condition panel still open.
                game.Run("click " + Condition + "IntensifyBtn", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(IntensifyUI.UIName));
                Assert.False(UISystem.Instance.IsOpening(SelectLevelUI.UIName));
                game.Run("click UISystem/Root/TopStatusUI/Main/BackButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(IntensifyUI.UIName));
                Assert.True(GameSession.Active(Condition + "EnterGame"));
                Assert.True(UISystem.Instance.IsOpening(SelectLevelUI.UIName));

                game.Run("click " + Condition + "Close", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(LevelConditionUI.UIName));
                // At 3 stars mission 1's panel names its top goal and shows no empty third star.
                game.Run("click " + Map + "Scroll View/UIGrid/LevelItem01", "wait 1");
                Assert.Equal("收集30个金币就能获得三星奖励", game.Label("QuestTitle/CurrentGold"));
                Assert.False(GameSession.Active(Condition + "UpBg/Star/Bg_03"));
            }
        }

        [Fact]
        public void EachStarRewardIsTakenOnceAndOnlyWhenItsStarsAreReached()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                // Four missions at 3 stars each make the 12 stars the reward checks rely on; the
                // icon on the button means a reward can be taken.
                SaveStars(1, 4, 3);
                OpenMap(game);
                Assert.True(GameSession.Active(Map + "StarRewardBtn/IconBg"));
                // The blank placeholder screen shows its panels until they are closed once.
                game.Run("click " + Map + "StarRewardPanel/StarReward/CloseButton", "click " + Map + "TipsPanel/ConfirmButton");
                Assert.False(GameSession.Active(Map + "StarRewardPanel"));
                game.Run("click " + Map + "StarRewardBtn", "wait 1");
                Assert.Equal("x10", game.Label("Point/Star01/Num/Value"));
                Assert.Equal("x 500", game.Label("StarRewardItem01/Num/Value"));
                int gold = PlayerModule.Instance.GetGold();
                // Taking the 10-star reward adds 500 gold, shows it in the tips panel and clears
                // the icon.
                Assert.True(game.Player.Click(Map + "StarRewardPanel/StarReward/ConfirmButton"));
                Assert.Equal(gold + 500, PlayerModule.Instance.GetGold());
                Assert.Equal("x 500", game.Label("TipsPanel/RewardIcon/Num"));
                Assert.False(GameSession.Active(Map + "StarRewardBtn/IconBg"));
                // 12 stars: the 20-star reward can't be taken, nor the 10-star one again.
                Assert.False(game.Player.Click(Map + "StarRewardPanel/StarReward/ConfirmButton"));
                game.Run("click " + Map + "TipsPanel/ConfirmButton", "click " + Map + "StarRewardPanel/StarReward/CloseButton");
                Assert.False(GameSession.Active(Map + "TipsPanel"));
                Assert.False(GameSession.Active(Map + "StarRewardPanel"));

                // After a reboot the taken reward stays taken: no icon, the confirm click is
                // refused and the gold is unchanged.
                game.Player.Boot();
                game.Run("wait 8");
                OpenMap(game);
                Assert.False(GameSession.Active(Map + "StarRewardBtn/IconBg"));
                game.Run("click " + Map + "StarRewardPanel/StarReward/CloseButton", "click " + Map + "StarRewardBtn", "wait 1");
                Assert.False(game.Player.Click(Map + "StarRewardPanel/StarReward/ConfirmButton"));
                Assert.Equal(gold + 500, PlayerModule.Instance.GetGold());
            }
        }

        [Fact]
        public void TheBonusBoxOpensTheLotteryAndTheGiftBagTheOfferTheSaveCallsForAndBuyingStaysUnpaid()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                // All three gifts taken: the player pack.
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                OpenMap(game);
                // The bonus box in the mission grid opens the lottery; the top bar's back button
                // closes it.
                game.Run("click " + Map + "Scroll View/UIGrid/AdventureItem(Clone)", "wait 2");
                Assert.True(UISystem.Instance.IsOpening(LotteryUI.UIName));
                game.Run("click UISystem/Root/TopStatusUI/Main/BackButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(LotteryUI.UIName));
                game.Run("click " + Map + "GiftBagBtn", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(GoodGiftPlayerUI.UIName));

                // After a restart, no gift taken and both gift characters owned: one of the three gifts.
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.None;
                game.Player.Boot();
                game.Run("wait 8");
                CharacterModule.Instance.AddItem(10002);
                CharacterModule.Instance.AddItem(10003);
                OpenMap(game);
                game.Run("click " + Map + "GiftBagBtn", "wait 1");
                // Single throws unless exactly one of the three gift screens is open.
                string gift = new[] { "GoodGiftOneUI", "GoodGiftTwoUI", "GoodGiftThreeUI" }.Single(UISystem.Instance.IsOpening);
                int diamonds = PlayerModule.Instance.GetDiamond();
                // Buying and confirming leaves the gift flag at None and the diamonds unchanged;
                // closing the gift screen hides the gift bag button on the map.
                game.Run("click UISystem/Root/" + gift + "/BuyBtn", "wait 1", "click UISystem/Root/MsgBoxUI/Confirm", "wait 1");
                Assert.Equal(GoodGiftConfig.GoodGiftStat.None, ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag);
                Assert.Equal(diamonds, PlayerModule.Instance.GetDiamond());
                game.Run("click UISystem/Root/" + gift + "/CloseButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(gift));
                Assert.False(GameSession.Active(Map + "GiftBagBtn"));

                // Every gift taken and both characters owned: the player pack opens with no one to offer and closes.
                game.Player.Boot();
                game.Run("wait 8");
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeGet;
                OpenMap(game);
                // The log is cleared so the check below sees only exceptions from opening the pack
                // with no one to offer.
                game.Log.GetStringBuilder().Clear();
                game.Run("click " + Map + "GiftBagBtn", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(GoodGiftPlayerUI.UIName));
                Assert.DoesNotContain("Exception:", game.Log.ToString());
                game.Run("click UISystem/Root/GoodGiftPlayerUI/ExitBtn", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(GoodGiftPlayerUI.UIName));
            }
        }

        [Fact]
        public void AMissionsStarsCountItsOwnEventAndAChapterEndsWhereItsMissionsDo()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                MissionData breaking = MissionModule.GetInstance().GetMissionData(1, 6);
                // Event counts are cleared first, so only the events added here count.
                GameEvent.Clear();
                // Mission 1-6 counts BreakObject only: 9 BreakObstacle events give 0 stars, 3
                // BreakObject events give 2.
                GameEvent.OnAddEvent("BreakObstacle", 9);
                Assert.Equal(0, breaking.GetStar());
                GameEvent.OnAddEvent("BreakObject", 3);
                Assert.Equal(2, breaking.GetStar());
                // Chapter 2 has a mission 10 but no mission 11, so its missions end at 10.
                Assert.NotNull(MissionModule.GetInstance().GetMissionPreview(2, 10).name);
                Assert.Null(MissionModule.GetInstance().GetMissionPreview(2, 11).name);
            }
        }
    }
}

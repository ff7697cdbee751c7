/*
 * Tests that drive the menu through a scripted GameSession and check the results both on screen
 * and in the save. Each test sends commands to the player: click a scene path, wait a number of
 * seconds, press a key, or type into a field. It then asserts on the module singletons
 * (PlayerModule, UISystem, ShopModule and others), on label text, or on the list of actions the
 * player currently shows. game.Player.Boot() restarts the game on the same save, so several tests
 * also check that a value survives a restart. AtMenu builds the usual starting point, and every
 * session is disposed by a using block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The menu's own jobs, from the start in the player. The menu's panels are parts of its prefab,
    // which is a blank placeholder here, so they start open: a player closes one before opening it.
    public class MenuTests
    {
        /// <summary>
        /// Prefix for the menu's scene path; the commands add the panel and the button after it.
        /// </summary>
        const string M = "UISystem/Root/MenuUI/";
        /// <summary>
        /// Prefix for the daily sign-in panel, which opens by itself about eight seconds after
        /// boot.
        /// </summary>
        const string Atd = "UISystem/Root/AttendanceUI/";

        /// <summary>
        /// Builds the click command for day n's reward tile by appending n after a literal 0. For
        /// example, Day(1) targets ".../AtdShopItem01/AttendanceDay"; a two-digit n such as 10
        /// would give "AtdShopItem010".
        /// </summary>
        static string Day(int n) { return "click " + Atd + "Animation/RewardParent/AtdShopItem0" + n + "/AttendanceDay"; }

        // A fresh save at the menu, past the daily sign-in (taking day 1 first when signIn). The
        // server's config turns the tutorial off: its overlays are prefabs too, blank here.
        static GameSession AtMenu(bool signIn = false)
        {
            var game = new GameSession();
            // The config is set before the first Run, so the session starts with it already in
            // place.
            game.UseGameConfig("false,False,false");
            // Eight seconds is the time used throughout for a boot to reach the menu with its
            // sign-in panel.
            game.Run("wait 8");
            // Day 1's tile is claimed and its success dialog confirmed before the panel closes.
            // Tests that need the 1000 gold, such as the achievement test, depend on this.
            if (signIn) game.Run(Day(1), "wait 1", "click " + Atd + "SuccessPanel/ConfirmButton");
            game.Run("click " + Atd + "Animation/CloseButton", "wait 1");
            return game;
        }


        [Fact]
        public void SignInTakesTodaysRewardOnceAndTheNextDayOffersTheNext()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                int gold = PlayerModule.Instance.GetGold();
                // Day 2 is clicked first to show that a future day's tile gives nothing; only
                // Day(1) then adds gold.
                game.Run(Day(2), Day(1), "wait 1");
                Assert.Equal(gold + 1000, PlayerModule.Instance.GetGold());
                Assert.Equal("x1000", game.Label("SuccessPanel/PrizeInfo/Label"));
                // After the success dialog closes, clicking day 2 again on the same day must still
                // add no gold.
                game.Run("click " + Atd + "SuccessPanel/ConfirmButton", Day(2), "wait 1");
                Assert.Equal(gold + 1000, PlayerModule.Instance.GetGold());

                // Moving the stored sign-in time back one day makes the restarted game treat the
                // current date as the next day.
                PlayerModule.Instance.SetAttendanceTime(DateTime.Now.AddDays(-1));
                game.Player.Boot();
                // Day 1 is already taken, so clicking it again gives nothing. Day 2 gives the
                // magnet, and the gold stays at the earlier +1000.
                game.Run("wait 8", Day(1), Day(2), "wait 1");
                Assert.Equal(gold + 1000, PlayerModule.Instance.GetGold());
                Assert.Equal(1, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
                Assert.Equal("磁铁", game.Label("SuccessPanel/PrizeInfo/Name")); // the day's tile: 磁铁x1
            }
        }

        [Fact]
        public void CurrencyBarShowsTheRewardsAndItsRechargeButtonOpensTheShop()
        {
            using (var game = AtMenu(signIn: true))
            {
                // Entering the mission screen is what brings up the top currency bar.
                game.Run("click " + M + "Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3");
                Assert.Equal(PlayerModule.Instance.GetGold().ToString(), game.Label("TopStatusUI/Main/Gold/Value"));
                // This cannot read "0", because signing in already added 1000 gold.
                Assert.NotEqual("0", game.Label("TopStatusUI/Main/Gold/Value"));
                game.Run("click UISystem/Root/TopStatusUI/Main/RechargeButton", "wait 2");
                Assert.True(UISystem.Instance.IsOpening(RechargeShopUI.UIName));
                // The back button closes the shop and returns to the character select screen it
                // was opened from.
                game.Run("click UISystem/Root/TopStatusUI/Main/BackButton", "wait 2");
                Assert.False(UISystem.Instance.IsOpening(RechargeShopUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(CharacterSelectUI.UIName));
            }
        }

        [Fact]
        public void SettingsSwitchMusicAndEffectsInTheSaveAndOpenHelpAndAbout()
        {
            using (var game = AtMenu())
            {
                // StackOnButton unfolds the top-bar settings. Turning effects off stores Efx as 0
                // and lowers the global shader LOD to 201.
                game.Run("click " + M + "Menu/TopBar/StackOnButton", "wait 1", "click " + M + "Menu/TopBar/EfxButton");
                Assert.Equal(0, PlayerPrefs.GetInt("Efx"));
                Assert.Equal(201, Shader.globalMaximumLOD);
                const string Off = M + "Menu/TopBar/MusicOffButton/Off";
                game.Run("click " + M + "Menu/TopBar/MusicOffButton"); // the Off icon's first state is the prefab's
                // A second click is needed only if the first one turned music on. Either way,
                // music ends up off and is saved as 0 in both Music and Audio.
                if (!GameSession.Active(Off)) game.Run("click " + M + "Menu/TopBar/MusicOffButton");
                Assert.Equal(0, PlayerPrefs.GetInt("Music"));
                Assert.Equal(0, PlayerPrefs.GetInt("Audio"));

                // After the restart, the LOD and the Off icon must both come back from the save;
                // one more click then turns music on again.
                game.Player.Boot();
                game.Run("wait 8", "click " + M + "Menu/TopBar/StackOnButton", "wait 1");
                Assert.Equal(201, Shader.globalMaximumLOD);
                Assert.True(GameSession.Active(Off));
                game.Run("click " + M + "Menu/TopBar/MusicOffButton");
                Assert.False(GameSession.Active(Off));
                Assert.Equal(1, PlayerPrefs.GetInt("Music"));

                // Help is closed first so that HelpButton opens it; its title must match the
                // localized text.
                game.Run("click " + M + "Help/Anim/CloseButton", "click " + M + "Menu/TopBar/HelpButton");
                Assert.Equal(LanguageManager.Instance.XMLGetText("zhujiemian009"), game.Label("Help/Anim/Title/Value"));
                // Help and About are both closed before AboutButton is clicked. The test then
                // checks that About shows its own title and Help stays closed.
                game.Run("click " + M + "Help/Anim/CloseButton", "click " + M + "About/Anim/CloseButton", "click " + M + "Menu/TopBar/AboutButton");
                Assert.False(GameSession.Active(M + "Help"));
                Assert.Equal(LanguageManager.Instance.XMLGetText("Service"), game.Label("About/Anim/Title/Value"));
            }
        }

        [Fact]
        public void MessageRewardIsTakenOnce()
        {
            using (var game = AtMenu())
            {
                // The command prefix for a message's claim button, counted among the shown actions
                // with StartsWith.
                const string Get = "click UISystem/Root/MessageUI/Anim/Scroll View/UIGrid/MessageItem(Clone)/GetBtn";
                int revives = PlayerModule.Instance.GetFreeReveiveCount();
                game.Run("click " + M + "Menu/BottomBar/BroadcastButton", "wait 1");
                // The broadcast panel starts with two claimable messages.
                Assert.Equal(2, game.Player.Show().Count(l => l.StartsWith(Get)));
                game.Run(Get, "wait 1");
                // Claiming a message adds one free revive.
                Assert.Equal(revives + 1, PlayerModule.Instance.GetFreeReveiveCount());
                Assert.Equal(1, game.Player.Show().Count(l => l.StartsWith(Get)));

                game.Player.Boot();
                game.Run("wait 8", "click " + M + "Menu/BottomBar/BroadcastButton", "wait 1");
                // After the restart, the remaining message is the weekend-event one, and it still
                // has its claim button.
                Assert.Equal("周末活动奖励", game.Label("MessageItem(Clone)/MessageLabel"));
                Assert.Equal(1, game.Player.Show().Count(l => l.StartsWith(Get)));
            }
        }

        [Fact]
        public void FinishedAchievementIsClaimedOnceAndUnfinishedOnesCannotBe()
        {
            using (var game = AtMenu(signIn: true))
            {
                const string Get = M + "Achievement/Anim/Scroll View/UIGrid/AchievementItem(Clone)/GetBtn";
                int diamonds = PlayerModule.Instance.GetDiamond();
                // The achievement panel is closed first so that AchvButton opens it fresh.
                game.Run("click " + M + "Achievement/Anim/CloseButton", "click " + M + "Menu/BottomBar/AchvButton", "wait 1");
                // The first row is the 1000-gold milestone, which the day-1 sign-in reward has
                // already reached.
                Assert.Equal("累计获得1000金币", game.Label("AchievementItem(Clone)/Content"));
                // Click returns false when the target is not available, so claiming a second time
                // fails.
                Assert.True(game.Player.Click(Get));
                Assert.Equal(diamonds + 5, PlayerModule.Instance.GetDiamond());
                Assert.False(game.Player.Click(Get)); // the first row now is one in progress
                Assert.Equal(diamonds + 5, PlayerModule.Instance.GetDiamond());
            }
        }

        [Fact]
        public void ActivityRewardIsReceivedOnceWhileTheActivityRuns()
        {
            using (var game = AtMenu())
            {
                const string Items = M + "Activities/Scroll View/UIGrid/";
                int diamonds = PlayerModule.Instance.GetDiamond();
                // ActivityItem02 is a running activity whose info panel offers 10 diamonds.
                game.Run("click " + M + "Menu/BottomBar/ActGiftButton", "wait 1", "click " + Items + "ActivityItem02/InfoButton");
                Assert.True(game.Player.Click(M + "Activities/TipsPanel/ReceiveButton"));
                Assert.Equal(diamonds + 10, PlayerModule.Instance.GetDiamond());
                // Once the reward is received, the receive button is hidden.
                Assert.False(GameSession.Active(M + "Activities/TipsPanel/ReceiveButton"));

                game.Run("click " + Items + "ActivityItem03/InfoButton"); // ended
                Assert.False(GameSession.Active(M + "Activities/TipsPanel/ReceiveButton"));
                // After the restart, the receive button is still hidden and the diamond total does
                // not grow.
                game.Player.Boot();
                game.Run("wait 8", "click " + M + "Menu/BottomBar/ActGiftButton", "wait 1", "click " + Items + "ActivityItem02/InfoButton");
                Assert.False(GameSession.Active(M + "Activities/TipsPanel/ReceiveButton"));
                Assert.Equal(diamonds + 10, PlayerModule.Instance.GetDiamond());
            }
        }

        [Fact]
        public void RankingShowsTenRowsAndThePlayersRowMovesUpWithABestScore()
        {
            using (var game = AtMenu())
            {
                const string Self = "Rank/Anim/Scroll View/UIGrid/PartnerRankItem(Clone)/";
                game.Run("click " + M + "Rank/Anim/CloseButton", "click " + M + "Menu/BottomBar/RankingButton", "wait 1");
                // Only rows that show a Name label are counted, which gives the ten ranking rows.
                Assert.Equal(10, game.Player.Show().Count(l => l.Contains("/UIGrid/PartnerRankItem") && l.Contains("/Name: ")));
                int rank = int.Parse(game.Label(Self + "Rank/Value2"));

                RankListManager.GetInstance().UpdatePlayerRankInfo(5000); // as a run's result does
                game.Run("click " + M + "Rank/Anim/CloseButton", "click " + M + "Menu/BottomBar/RankingButton", "wait 1");
                // A best score of 5000 moves the player's row up by one to three places.
                Assert.InRange(int.Parse(game.Label(Self + "Rank/Value2")), rank - 3, rank - 1);
                // "N0" formats the score with the current culture's group separator, for example
                // "5,000".
                Assert.Equal(5000.ToString("N0"), game.Label(Self + "Score"));
            }
        }

        [Fact]
        public void GiftCodeIsCheckedByTheServerAndAGoodOneAddsItsRewardsOnce()
        {
            using (var game = AtMenu())
            {
                const string Box = M + "ExchangeGift/InputBox/";
                // The code is recorded in the server's used-codes file under another owner, so
                // redeeming FRIEND01 here must fail as already used.
                File.AppendAllText(Path.Combine(game.Dir, "server/game/usedCodes.txt"), "FRIEND01 someone-else\n");
                int gold = PlayerModule.Instance.GetGold(), diamonds = PlayerModule.Instance.GetDiamond();
                // Reopens the exchange box, types the code and confirms it. It reads the failure
                // dialog's title, then clicks both confirm buttons so that whichever dialog opened
                // is closed.
                Func<string, string> exchange = code =>
                {
                    game.Run("click " + Box + "CloseBtn", "click " + M + "Menu/TopBar/ExchangeBtn", "type " + Box + "Input " + code,
                        "click " + Box + "ConfirmBtn", "wait 1");
                    string failure = game.Label("ExchangeGift/Failure/title");
                    game.Run("click " + M + "ExchangeGift/Failure/ConfirmFailureBtn", "click " + M + "ExchangeGift/Success/ConfirmSuccessBtn");
                    return failure;
                };
                // A valid code adds 200 gold and 2 diamonds.
                exchange("WELCOME200");
                Assert.Equal(gold + 200, PlayerModule.Instance.GetGold());
                Assert.Equal(diamonds + 2, PlayerModule.Instance.GetDiamond());
                LanguageManager lang = LanguageManager.Instance;
                // The same code again is rejected as already exchanged. Another owner's code and
                // an unknown code each get their own message.
                Assert.Equal(lang.XMLGetText("Exchange_Code_Exchanged"), exchange("WELCOME200"));
                Assert.Equal(lang.XMLGetText("Exchange_Code_Used"), exchange("FRIEND01"));
                Assert.Equal(lang.XMLGetText("Exchange_Code_Error"), exchange("NOSUCHCODE"));
                // None of the rejected codes changed the gold.
                Assert.Equal(gold + 200, PlayerModule.Instance.GetGold());
            }
        }

        [Fact]
        public void MonthCardRewardIsTakenOnceADayAndWithoutACardTheOfferStaysUnpaid()
        {
            using (var game = AtMenu())
            {
                const string Card = M + "MonthCard/Anim/";
                // With no card owned, the Get button opens a purchase dialog instead of paying
                // out.
                game.Run("click " + Card + "CloseButton", "click " + M + "Menu/BottomBar/PlayerButton", "wait 1", "click " + Card + "GetButton", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(MsgBoxUI.UIName));
                game.Run("click UISystem/Root/MsgBoxUI/Confirm", "wait 1");
                // Confirming that dialog buys nothing here, so the card still has zero days.
                Assert.Equal(0, ShopModule.Instance.GetMonthCardDays());

                // Five card days are written straight to the prefs before the restart, so the game
                // boots with a card.
                PlayerPrefs.SetInt("monthCardDays", 5);
                game.Player.Boot();
                game.Run("wait 8", "click " + Card + "CloseButton", "click " + M + "Menu/BottomBar/PlayerButton", "wait 1");
                int diamonds = PlayerModule.Instance.GetDiamond();
                Assert.True(game.Player.Click(Card + "GetButton"));
                Assert.Equal(diamonds + 10, PlayerModule.Instance.GetDiamond());
                // Claiming pays 10 diamonds and lowers the remaining days from 5 to 4.
                Assert.Equal("剩余天数:4", game.Label("MonthCard/Anim/MonthCardDay"));
                game.Run("click " + Card + "GetSuccess/ConfirmButton");
                // A second claim on the same day is refused and the diamond total stays the same.
                Assert.False(game.Player.Click(Card + "GetButton"));
                Assert.Equal(diamonds + 10, PlayerModule.Instance.GetDiamond());
            }
        }

        [Fact]
        public void AdBoxTakesItsConfigFromTheServerAndStaysClosedWithoutANetwork()
        {
            using (var game = AtMenu())
            {
                // The open key, the unfinished state and the reward of 5 Diamond all come from the
                // server config.
                Assert.True(AdBoxModule.Instance.GetOpenKey());
                Assert.False(AdBoxModule.Instance.GetFinishKey());
                Assert.Equal("Diamond", AdBoxModule.Instance.GetBoxReward().type);
                Assert.Equal(5, AdBoxModule.Instance.GetBoxReward().num);
                // The menu opens the box only when AdBoxModule.CheckNetConnectOK(); the phone here reports no network.
                Assert.False(UISystem.Instance.IsOpening(AdBoxUI.UIName));
            }
        }

        [Fact]
        public void EscapeAsksToExitCancelClosesTheDialogAndSureQuits()
        {
            using (var game = AtMenu())
            {
                for (int i = 0; i < 7; i++) game.Run("key Escape"); // closes the open panels first, in the menu's order
                Assert.False(GameSession.Active(M + "Exit"));
                // The eighth Escape, once the panels are closed, opens the exit dialog.
                game.Run("key Escape", "wait 1");
                Assert.True(GameSession.Active(M + "Exit"));
                game.Run("click " + M + "Exit/Cancel");
                Assert.False(GameSession.Active(M + "Exit"));
                // After Cancel the menu still takes clicks.
                Assert.True(game.Player.Click(M + "Menu/BottomBar/RankingButton"));

                // The Rank panel opened above is closed first, so that Escape goes to the exit
                // dialog; Confirm then asks the engine host to quit.
                game.Run("click " + M + "Rank/Anim/CloseButton", "key Escape", "wait 1", "click " + M + "Exit/Confirm");
                Assert.True(EngineHost.QuitRequested);
            }
        }

        [Fact]
        public void MoreGamesIsLeftToThePhoneAndTheMenuStaysUsable()
        {
            using (var game = AtMenu())
            {
                // Only the phone platforms that have a more-games page show the button; the phone
                // here names none, so the menu hides it.
                Assert.False(game.Player.Click(M + "Menu/BottomBar/MoreGameBtn"));
                // Rank is closed so the ranking button can reopen it, which shows that the menu
                // still responds.
                game.Run("click " + M + "Rank/Anim/CloseButton");
                Assert.True(game.Player.Click(M + "Menu/BottomBar/RankingButton"));
                Assert.True(GameSession.Active(M + "Rank"));
            }
        }
    }
}

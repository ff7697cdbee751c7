using System.Collections.Generic;
using System.Linq;
using Assets.Script.Common;
using Xunit;

namespace Game.Tests
{
    // The run, from the menu.
    public class RunTests
    {
        const string Grid = "UISystem/Root/SelectLevelUI/Scroll View/UIGrid/";

        // Menu -> mission -> character select -> the level -> its conditions -> enter, then the countdown.
        static void EnterMission(GameSession game, string levelItem)
        {
            game.Run("click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3",
                "click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5",
                "click " + Grid + levelItem, "wait 2",
                "click UISystem/Root/LevelConditionUI/LevelCondition/EnterGame", "wait 4");
        }

        static ControllerScriptCS Runner { get { return GameDataManager.Instance.hControllerScriptCS; } }

        // Chapter 1's first levels saved with a star, as a won run saves them.
        static void WinLevels(int count)
        {
            for (int level = 1; level <= count; level++)
                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(1, level), 1);
        }

        [Fact]
        public void MissionRunSteersCollectsAndEndsWithStarsAndGold()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                EnterMission(game, "LevelItem01");
                Assert.True(int.Parse(game.Label("Game/Score/Value")) > 0);
                int gold = PlayerModule.Instance.GetGold();
                string distance = game.Label("Game/Distance/Value");

                // Lanes: left twice stops at the outer lane; the coins there raise the coin count.
                game.Run("swipe left", "swipe left");
                Assert.Equal(0, Runner.LanePosition);
                game.Run("wait 2");
                Assert.NotEqual(distance, game.Label("Game/Distance/Value"));
                Assert.True(int.Parse(game.Label("Game/Currency/Value")) > 0);
                // The magnet on that lane starts its power-up, shown on the HUD by the item's shadow.
                game.Run("wait 2.5");
                Assert.True(GameDataManager.Instance.hPowerupsMainControllerCS.isPowerupActive(PowerUps.Magnetism));
                Assert.True(UISystem.Instance.gameUIMgr.GetPropManager().magnetShadow.activeSelf);
                game.Run("swipe up");
                Assert.True(Runner.InAirState);
                game.Run("wait 1", "swipe down");
                Assert.True(Runner.InDuckState);

                // The course ends: the result shows the stars the coins earned and banks the gold.
                game.Run("wait 12");
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));
                Assert.True(MissionModule.GetInstance().GetMissionPreview(1, 1).currentStar > 0);
                // The screen counts up the run's gold and the star rewards; the save gets that total, once.
                game.Run("wait 5");
                int total = int.Parse(game.Label("ResultInfo/TotalGold/Label"));
                Assert.True(total > 200);
                Assert.Equal(total, PlayerModule.Instance.GetGold() - gold);
                game.Run("click UISystem/Root/MissionResultUI/FallObject/ButtonContinue", "wait 4");
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
            }
        }

        [Fact]
        public void FatalHitOffersReviveAndDecliningLeadsToTheResult()
        {
            using (var game = new GameSession())
            {
                // Level 1 with a star (coins on the left lane) opens level 2, whose pit is fatal off the bumper.
                game.Run("wait 8");
                EnterMission(game, "LevelItem01");
                game.Run("swipe left", "wait 20", "click UISystem/Root/MissionResultUI/FallObject/ButtonContinue", "wait 4");
                EnterMission(game, "LevelItem02");
                game.Run("swipe left", "wait 8");
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isLifeZero());

                // First death on a new save: the upgrade guide, then the revive offer with its free tutorial revive.
                game.Run("click UISystem/Root/Tutorial_104/Pages/Page_0", "wait 1", "click UISystem/Root/Tutorial_11/Pages/Page_0", "wait 1",
                    "click UISystem/Root/Tutorial_12/Pages/Page_0", "wait 1");
                Assert.Equal(game.Label("Game/Distance/Value"), game.Label("Revive/Anim/NowDistance"));
                game.Run("click UISystem/Root/Tutorial_105/Pages/Page_0", "wait 1", "click UISystem/Root/Tutorial_13/Pages/Page_0", "wait 1");
                Assert.Null(game.Label("Revive/Anim/NowDistance"));
                Assert.Equal("AAA", game.Label("Game/Life/Fg_01"));

                // Second death: no diamonds, so reviving leads to the purchase offer, which stays unpaid.
                game.Run("wait 30");
                Assert.NotNull(game.Label("Revive/Anim/NowDistance"));
                game.Run("click UISystem/Root/GameUI/Revive/Anim/ConfirmButton", "wait 1");
                Assert.NotNull(game.Label("MsgBoxUI/Info"));
                game.Run("click UISystem/Root/MsgBoxUI/Confirm", "wait 2");
                Assert.Equal(0, PlayerModule.Instance.GetDiamond());
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isLifeZero());
                int gold = PlayerModule.Instance.GetGold();
                game.Run("click UISystem/Root/GameUI/Revive/Anim/CancelButton", "wait 3");
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));
                // The failed mission's result shows the run's gold, and the save gets that gold.
                Assert.Equal(game.Label("MissionResultUI/FallObject/ResultInfo/TotalGold/Label"), (PlayerModule.Instance.GetGold() - gold).ToString());
            }
        }

        [Fact]
        public void PauseStopsTheRunAndPropsAreBoughtOnlyWithEnoughCurrency()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                EnterMission(game, "LevelItem01");
                game.Run("click UISystem/Root/GameUI/Game/PauseButton", "wait 1");
                string distance = game.Label("Game/Distance/Value");
                game.Run("wait 2");
                Assert.Equal(distance, game.Label("Game/Distance/Value"));
                game.Run("click UISystem/Root/GameUI/Pause/Anim/ContinueButton", "wait 1");
                Assert.NotEqual(distance, game.Label("Game/Distance/Value"));

                // No helmet in the bag: the buy panel; no gold: the top-up offer, nothing bought.
                game.Run("click UISystem/Root/GameUI/Game/Props/Helmet/HelmetBtn", "click UISystem/Root/GameUI/BuyProps/Anim/Helmet/BuyButton", "wait 1");
                Assert.NotNull(game.Label("MsgBoxUI/Info"));
                Assert.False(GameDataManager.Instance.hPowerupsMainControllerCS.isProtectiveCapActive());
                game.Run("click UISystem/Root/MsgBoxUI/Cancel", "wait 4");

                ActiveItem helmet = ActiveItemModule.Instance.GetActiveItem(ActiveItemType.ProtectiveCap);
                PlayerModule.Instance.HandleGold(helmet.price, true);
                game.Run("click UISystem/Root/GameUI/Game/Props/Helmet/HelmetBtn", "click UISystem/Root/GameUI/BuyProps/Anim/Helmet/BuyButton", "wait 1");
                Assert.Equal(0, PlayerModule.Instance.GetGold());
                Assert.True(GameDataManager.Instance.hPowerupsMainControllerCS.isProtectiveCapActive());
            }

            // Back after a pause pauses again; guides hold the back key, so this run has none.
            using (var game = new GameSession())
            {
                game.UseGameConfig("false,False,false");
                game.Run("wait 8", "click UISystem/Root/AttendanceUI/Animation/CloseButton", "wait 1",
                    "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3",
                    "click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5", "click " + Grid + "LevelItem01", "wait 2",
                    "click UISystem/Root/LevelConditionUI/LevelCondition/EnterGame", "wait 1", "click UISystem/Root/PetGiftUI/Anim/CloseButton", "wait 4",
                    "click UISystem/Root/GameUI/Game/PauseButton", "wait 1", "click UISystem/Root/GameUI/Pause/Anim/ContinueButton", "wait 1");
                Assert.False(GameSession.Active("UISystem/Root/GameUI/Pause"));
                game.Run("key Escape", "wait 1");
                Assert.True(GameSession.Active("UISystem/Root/GameUI/Pause"));
            }
        }

        // Taps the page of each named guide (Tutorial_N) in turn.
        static void Follow(GameSession game, params int[] guides)
        {
            foreach (int id in guides) game.Run("click UISystem/Root/Tutorial_" + id + "/Pages/Page_0", "wait 1");
        }

        static void AssertPausedAt(GameSession game, int guide)
        {
            string distance = game.Label("Game/Distance/Value");
            game.Run("wait 2");
            Assert.Equal(distance, game.Label("Game/Distance/Value"));
            Assert.True(game.Shows("click UISystem/Root/Tutorial_" + guide + "/Pages/Page_0"));
        }

        [Fact]
        public void FirstRunsTutorialPausesAtEachGuideUntilItIsDone()
        {
            using (var game = new GameSession())
            {
                // The guides lead from the lobby into level 1; in the run the slope guide holds it until tapped.
                game.Run("wait 8", "click UISystem/Root/AttendanceUI/Animation/CloseButton", "wait 2");
                Follow(game, 101, 0);
                game.Run("wait 2");
                Follow(game, 1);
                game.Run("wait 4");
                Follow(game, 102, 2, 108, 3);
                game.Run("wait 2");
                Follow(game, 109);
                game.Run("swipe left", "wait 7");
                AssertPausedAt(game, 113);
                Follow(game, 113);
                game.Run("wait 12");
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));

                // Level 2: after the pet, shield and goal guides, the lane guide holds the run until the swipe.
                game.Run("wait 3");
                Follow(game, 103, 4);
                game.Run("wait 3");
                Follow(game, 0);
                game.Run("wait 2");
                Follow(game, 1);
                game.Run("wait 4");
                Follow(game, 5, 6);
                game.Run("wait 3.5");
                Follow(game, 118);
                Follow(game, 115, 20);
                game.Run("wait 9");
                Follow(game, 110);
                game.Run("wait 4");
                AssertPausedAt(game, 111);
                game.Run("swipe left", "wait 1");
                Assert.False(game.Shows("click UISystem/Root/Tutorial_111/"));
                Assert.Equal(1, Runner.LanePosition);
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isGameRun());

                // On the middle lane (its bumpers clear the pits; one free revive), then on the right past the
                // plane, the runner comes up the slope at 8680: the second lane guide holds it until a right swipe.
                for (int i = 0; i < 160 && !game.Shows("click UISystem/Root/Tutorial_112/"); i++)
                {
                    int lane = GameDataManager.Instance.tPlayer.position.x > 7700 ? 2 : 1;
                    if (GameDataManager.Instance.hInGameScriptCS.isLifeZero()) { game.Run("wait 2.5"); Follow(game, 104, 11, 12, 105, 13); }
                    else if (Runner.LanePosition != lane) game.Run(Runner.LanePosition < lane ? "swipe right" : "swipe left");
                    game.Run("wait 0.5");
                }
                AssertPausedAt(game, 112);
                game.Run("swipe left", "wait 1");
                Assert.True(game.Shows("click UISystem/Root/Tutorial_112/"));
                game.Run("swipe right", "wait 1");
                Assert.False(game.Shows("click UISystem/Root/Tutorial_112/"));
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isGameRun());
            }
        }

        [Fact]
        public void EndlessOpensAfterLevelThreeAndItsResultSavesTheBest()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8", "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/EndlessNoEnterButton", "wait 1");
                Assert.NotNull(game.Label("MsgBoxUI/Info"));

                MissionModule.GetInstance().UpdateMissionStatus(MissionModule.GetInstance().GetMissionData(1, 3), 1);
                game.Player.Boot();
                game.Run("wait 8", "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/EndlessEnterButton", "wait 3",
                    "click UISystem/Root/CharacterSelectUI/BottomBar/EndlessBtn", "wait 5");
                Assert.Equal(ParkourMode.Endless, ModeSelector.GetInstance().Mode);
                // The pet guide gives the deer, which follows the runner and flies it off at once.
                game.Run("wait 8");
                AssertPausedAt(game, 120);
                Follow(game, 120);
                game.Run("wait 1");
                PetController pet = GameDataManager.Instance.hPetControllerCS;
                Assert.Equal(20003, pet.petData.id);
                Assert.True(GameDataManager.Instance.hPowerupsMainControllerCS.isPowerupActive(PowerUps.Aircraft));
                Assert.True(pet.transform.position.x > GameDataManager.Instance.tPlayer.position.x - 50);
                // Kept on the left lane, the runner misses the bumpers and falls into a pit.
                for (int i = 0; i < 40 && !GameDataManager.Instance.hInGameScriptCS.isLifeZero(); i++) game.Run("swipe left", "wait 3");
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isLifeZero());
                string distance = game.Label("Game/Distance/Value");
                int score = int.Parse(game.Label("Game/Score/Value"));
                Follow(game, 104, 11, 12);
                int gold = PlayerModule.Instance.GetGold();
                game.Run("click UISystem/Root/GameUI/Revive/Anim/CancelButton", "wait 6");
                Assert.True(UISystem.Instance.IsOpening(EndlessResultUI.UIName));
                Assert.Equal(game.Label("EndlessResultUI/FallObject/ResultInfo/TotalGold/Label"), (PlayerModule.Instance.GetGold() - gold).ToString());
                Assert.Equal(score.ToString(), game.Label("TotalScore/Label"));
                Assert.Equal(distance, game.Label("TotalDistance/Label") + "米");
                Assert.Equal(score, PlayerModule.Instance.GetBestScoreRecord());
                int meters = PlayerModule.Instance.GetBestDistanceRecord();
                Assert.Equal(distance, meters + "米");
                game.Run("click UISystem/Root/EndlessResultUI/ButtonContinue", "wait 4");
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
                Assert.Contains(meters.ToString(), GameDataManager.Instance.highscoreRecord1.text);
                game.Run("click UISystem/Root/MenuUI/Rank/Anim/CloseButton", "click UISystem/Root/MenuUI/Menu/BottomBar/RankingButton", "wait 1");
                Assert.Equal(score.ToString("N0"), game.Label("PartnerRankItem(Clone)/Score"));
            }
        }

        [Fact]
        public void PaidReviveAndTheBossAtTheEndOfLevelFour()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                WinLevels(3);
                PlayerModule.Instance.HandleDiamond(100, true);
                game.Player.Boot();
                game.Run("wait 8");
                EnterMission(game, "LevelItem04");
                for (int i = 0; i < 30 && !GameDataManager.Instance.hInGameScriptCS.isLifeZero(); i++) game.Run("wait 2");
                game.Run("wait 2");
                Follow(game, 104, 11, 12);
                // Past the tutorial levels a revive costs diamonds.
                Assert.NotNull(game.Label("Revive/Anim/NowDistance"));
                game.Run("click UISystem/Root/GameUI/Revive/Anim/ConfirmButton", "wait 1");
                Assert.Equal(80, PlayerModule.Instance.GetDiamond());
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isGameRun());
                // Kept on the middle lane (the bumpers carry it over the pits) to the boss at the end.
                int hpAtMeeting = 0;
                for (int i = 0; i < 120 && !UISystem.Instance.IsOpening(MissionResultUI.UIName); i++)
                {
                    if (hpAtMeeting == 0 && GameDataManager.Instance.hBossScriptCS != null) hpAtMeeting = GameDataManager.Instance.hBossScriptCS.hp;
                    if (GameDataManager.Instance.hInGameScriptCS.isLifeZero())
                        game.Run("wait 2", "click UISystem/Root/GameUI/Revive/Anim/ConfirmButton");
                    else if (Runner.LanePosition != 1)
                        game.Run(Runner.LanePosition == 0 ? "swipe right" : "swipe left");
                    game.Run("wait 0.5");
                }
                // The boss came with the last stretch: chapter 1's Doctor, met once, so at level 1 with that level's
                // 2 hit points (Xml/BossBehavior); it was beaten by the projectiles it laid itself and the runner
                // kicked back (the layout lays none); the course end wins.
                Assert.Equal(1, GameDataManager.Instance.GetCurrentBossLevel((int)BossType.Doctor));
                Assert.Equal(2, hpAtMeeting);
                Assert.Equal(1, GameEvent.GetEventCount("DefeatBoss"));
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));
            }
        }

        [Fact]
        public void LevelThreeIsWonByARunThatCollectsWell()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                WinLevels(2);
                game.Player.Boot();
                game.Run("wait 8");
                // The middle lane's coins, then on the left the coins and the red packet, to the course end.
                EnterMission(game, "LevelItem03");
                game.Run("swipe left", "wait 15");
                Assert.True(UISystem.Instance.IsOpening(MissionResultUI.UIName));
                Assert.True(MissionModule.GetInstance().GetMissionPreview(1, 3).currentStar > 0);
            }
        }

        [Fact]
        public void HelmetAbsorbsAHitInvincibilityEndsAndALuckyBlessingIsDrawnFromItsTable()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                WinLevels(1);
                EnterMission(game, "LevelItem02");
                PowerupsMainControllerCS powerups = GameDataManager.Instance.hPowerupsMainControllerCS;
                ActiveItemModule.Instance.AddActiveItem(ActiveItemType.ProtectiveCap, 1);
                game.Run("click UISystem/Root/GameUI/Game/Props/Helmet/HelmetBtn");
                Assert.True(powerups.isProtectiveCapActive());
                game.Run("wait 3.5");
                Assert.Equal("AAA", game.Label("Game/Life/Fg_01"));
                Assert.False(powerups.isProtectiveCapActive());

                // Invincibility lasts at least the spinach item's time, shown by the item's shadow, then ends.
                ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Spinach, 1);
                game.Run("click UISystem/Root/GameUI/Game/Props/Invincible/InvincibleBtn");
                Props props = UISystem.Instance.gameUIMgr.GetPropManager();
                game.Run("wait " + (ActiveItemModule.Instance.GetActiveItem(ActiveItemType.Spinach).parameter - 0.5f));
                Assert.True(powerups.isPowerupActive(PowerUps.Ghost) && props.invincibleShadow.activeSelf);
                for (int i = 0; i < 20 && powerups.isPowerupActive(PowerUps.Ghost); i++) game.Run("wait 1");
                Assert.False(powerups.isPowerupActive(PowerUps.Ghost) || props.invincibleShadow.activeSelf);

                GameDataManager.Instance.hPowerupsMainControllerCS.collectedPowerup((int)PowerUps.LuckyBlessing);
                string blessing = LuckyBlessingModule.GetInstance().GetBlessDescription(LanguageManager.LanguageType.CHIJ);
                Assert.Contains(blessing, System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/Xml/LuckyBlessingConfig.xml")));
            }
        }

        [Fact]
        public void ALuckyReviveCoinRevivesTheFallenRunnerALuckyLifeAddsOneAndCountsEndWithTheRun()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                WinLevels(1);
                LuckyBlessingModule lucky = LuckyBlessingModule.GetInstance();
                lucky.LifeItemCount = lucky.RebirthItemCount = 1;
                EnterMission(game, "LevelItem02");
                Assert.Equal(0, lucky.LifeItemCount + lucky.RebirthItemCount);

                // Lucky pick-ups until one gives a revive coin; the fall into level 2's pit spends it under the lucky mark.
                for (int i = 0; i < 30 && lucky.RebirthItemCount == 0; i++)
                    GameDataManager.Instance.hPowerupsMainControllerCS.collectedPowerup((int)PowerUps.LuckyBlessing);
                Assert.Equal(1, lucky.RebirthItemCount);
                game.Run("swipe left", "wait 8");
                Assert.Equal(0, lucky.RebirthItemCount);
                Assert.True(GameDataManager.Instance.hInGameScriptCS.isGameRun());
                Assert.True(GameSession.Active("UISystem/Root/GameUI/Game/PetSkillParent/Reve_lucky(Clone)"));

                // A pick-up adds the lives of its own draw only: a Life drawn after a Life adds one.
                InGameScriptCS run = GameDataManager.Instance.hInGameScriptCS;
                for (int i = 0; i < 200 && lucky.LifeItemCount < 2; i++)
                {
                    int lives = run.getCurrentLife(), drawn = lucky.LifeItemCount;
                    GameDataManager.Instance.hPowerupsMainControllerCS.collectedPowerup((int)PowerUps.LuckyBlessing);
                    Assert.Equal(lucky.LifeItemCount - drawn, run.getCurrentLife() - lives);
                }
                Assert.Equal(2, lucky.LifeItemCount);
            }
        }

        [Fact]
        public void ChosenPetFollowsTheRunnerAndItsSkillCallsTheMagnet()
        {
            using (var game = new GameSession())
            {
                // Coco, bought with gold on the pet screen, is called into the team at once.
                game.Run("wait 8", "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3");
                PlayerModule.Instance.HandleGold(3000, true);
                game.Run("click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/PetBtn", "wait 3", "click UISystem/Root/PetUI/BottomBar/Bottom/LeftBtn", "wait 1",
                    "click UISystem/Root/TopStatusUI/Main/BackButton", "wait 3", "click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5",
                    "click " + Grid + "LevelItem01", "wait 2", "click UISystem/Root/LevelConditionUI/LevelCondition/EnterGame", "wait 4");
                PetController pet = GameDataManager.Instance.hPetControllerCS;
                Assert.Equal(20001, pet.petData.id);
                game.Run("wait 1.5");
                Assert.True(pet.gameObject.activeSelf);
                Assert.InRange(pet.transform.position.x - GameDataManager.Instance.tPlayer.position.x, -50f, 50f);
                // Its configured skill (101): the magnet every 500 m; the middle lane has no magnet to pick up.
                PowerupsMainControllerCS powerups = GameDataManager.Instance.hPowerupsMainControllerCS;
                Assert.False(powerups.isPowerupActive(PowerUps.Magnetism));
                game.Run("wait 3");
                Assert.True(Runner.getCurrentMileage() > 500);
                Assert.True(powerups.isPowerupActive(PowerUps.Magnetism));
            }
        }

        [Fact]
        public void RunItemButtonUsesAnItemAndTheRunLeadsBackToTheMenu()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                EnterMission(game, "LevelItem01");
                Assert.True(UISystem.Instance.IsOpening(GameUI.UIName));

                ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 2);
                int magnets = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet);
                Assert.True(game.Player.Click("UISystem/Root/GameUI/Game/Props/Magnet/MagnetBtn"));
                Assert.Equal(magnets - 1, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
                Assert.True(game.Shows("label UISystem/Root/GameUI/Game/Props/Magnet/Num: " + (magnets - 1)));
                Assert.True(UISystem.Instance.gameUIMgr.GetPropManager().magnetShadow.activeSelf);

                game.Player.Click("UISystem/Root/GameUI/Game/PauseButton");
                game.Player.Wait(1f);
                game.Player.Click("UISystem/Root/GameUI/Pause/Anim/BackButton");
                game.Player.Wait(1f);
                game.Player.Click("UISystem/Root/GameUI/TwoConfirm/Anim/SureButton");
                game.Player.Wait(3f);
                Assert.False(UISystem.Instance.IsOpening(GameUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(MenuUI.UIName));
            }
        }
    }
}

/*
 * Drives the game's store screens through GameSession scripts and checks that confirming a price
 * box never pays by itself. Each test opens a screen with click and wait steps, reads labels and
 * counts, confirms the offer, and asserts that nothing was granted. It then calls
 * DeviceManager.OnPurcaseSuccess with the item's enum number as a string to stand in for the
 * store's reply, and checks the goods. Several tests call game.Player.Boot and wait again, then
 * assert the same values, to check that the result survives the reload. Prizes and Counts support
 * the lottery test, which cannot know in advance which prize it will draw.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The store: recharge shop, VIP, gift offers, gift center, month card offer, lottery, message boxes.
    // Every purchase stays unpaid; a test plays the store's answer itself (DeviceManager.OnPurcaseSuccess).
    public class StoreTests
    {
        /// <summary>
        /// Path prefixes that the tests concatenate with child names, so that a renamed parent
        /// changes in one place.
        /// </summary>
        const string Menu = "UISystem/Root/MenuUI/Menu/BottomBar/";
        const string Shop = "UISystem/Root/RechargeShopUI/Animation/RewardParent/";
        const string MsgBox = "UISystem/Root/MsgBoxUI/";

        // Whether the object at the path is active (GameObject.Find finds active objects only).

        [Fact]
        public void RechargeShopListsThePacksStaysUnpaidAndTheStoresAnswerAddsThePackAndTheRecord()
        {
            using (var game = new GameSession())
            {
                // The shop is reached through the VIP screen's buy button rather than from the
                // menu bar directly.
                game.Run("wait 8", "click " + Menu + "VipButton", "wait 2", "click UISystem/Root/VipUI/Animation/BuyVipButton", "wait 2");
                Assert.Equal("￥10", game.Label(Shop + "AtdShopItem02/RechargePrice/Label"));
                Assert.Equal("140钻石", game.Label(Shop + "AtdShopItem02/Description"));
                Assert.Equal("10000金币", game.Label(Shop + "AtdShopItem04/Description"));

                // The current balance is read before buying, so the later asserts compare
                // differences instead of absolute amounts.
                int diamonds = PlayerModule.Instance.GetDiamond();
                game.Run("click " + Shop + "AtdShopItem02/RechargePrice", "wait 1");
                Assert.Equal("花费10元购买140钻石？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                // Confirming only asks the store, so the diamonds, the recharge record and the
                // pack's clickable price all stay unchanged until the store answers.
                Assert.Equal(diamonds, PlayerModule.Instance.GetDiamond());
                Assert.Equal(0, ShopModule.Instance.vipConfig.GetRechargeRecord.count);
                Assert.True(game.Shows("click " + Shop + "AtdShopItem02/RechargePrice"));

                // The enum value is sent as its decimal number in string form; the answer grants
                // 140 diamonds at once, and the top bar label shows the new total.
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.diamond_140).ToString());
                Assert.Equal(diamonds + 140, PlayerModule.Instance.GetDiamond());
                Assert.Equal((diamonds + 140).ToString(), game.Label("TopStatusUI/Main/Diamond/Value"));

                game.Player.Boot();
                game.Run("wait 8");
                Assert.Equal(diamonds + 140, PlayerModule.Instance.GetDiamond());
                // The record is checked only after Boot, where it holds 10, the pack's price in
                // yuan, and that is enough for VIP level 1.
                Assert.Equal(10, ShopModule.Instance.vipConfig.GetRechargeRecord.count);
                Assert.Equal(1, ShopModule.Instance.vipConfig.GetVipLevel());
            }
        }

        [Fact]
        public void VipShowsTheLevelFromTheRecordBrowsesItsPagesAndGrantsEachReachedLevelOnce()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                // A record of 60 is added before the VIP screen opens, and the screen shows level
                // 2 with progress 60 of the next threshold, 100.
                ShopModule.Instance.UpdateRechargeRecord(60);
                game.Run("click " + Menu + "VipButton", "wait 3");
                Assert.Equal("VIP2", game.Label("VipUI/Animation/CurrentInfo/Level/Label"));
                Assert.Equal("60/100", game.Label("VipUI/Animation/CurrentInfo/ProgressBar/Label"));
                Assert.True(GameSession.Active("UISystem/Root/VipUI/Animation/AllInfo/Vip03"));
                // The right button switches the page, so Vip01 becomes active and Vip03 is hidden.
                game.Run("click UISystem/Root/VipUI/Animation/AllInfo/RightButton");
                Assert.True(GameSession.Active("UISystem/Root/VipUI/Animation/AllInfo/Vip01"));
                Assert.False(GameSession.Active("UISystem/Root/VipUI/Animation/AllInfo/Vip03"));

                // With level 2 reached, one grant has already been counted. Each confirm grants
                // the next reached level, so the first confirm raises the count to 2 and the
                // second leaves it there because level 3 is not reached.
                Assert.Equal(1, PlayerModule.Instance.iVipReceiveTimes);
                Assert.Equal("+5%", game.Label("SuccessPanel/Effect/VipRewardItem01/Num"));
                game.Run("click UISystem/Root/VipUI/Animation/SuccessPanel/ConfirmButton", "wait 3");
                Assert.Equal(2, PlayerModule.Instance.iVipReceiveTimes);
                game.Run("click UISystem/Root/VipUI/Animation/SuccessPanel/ConfirmButton", "wait 3");
                Assert.Equal(2, PlayerModule.Instance.iVipReceiveTimes);

                game.Player.Boot();
                game.Run("wait 8", "click " + Menu + "VipButton", "wait 3");
                Assert.Equal(2, PlayerModule.Instance.iVipReceiveTimes);
                // After the reload the count stays at 2 and the reward label is empty, so no level
                // is granted twice.
                Assert.Equal("", game.Label("SuccessPanel/Effect/VipRewardItem01/Num"));

                // Level 3 gives the pet, which its text names and level 2's does not.
                ShopModule.Instance.UpdateRechargeRecord(40);
                game.Run("click UISystem/Root/VipUI/Animation/CloseButton", "wait 1", "click " + Menu + "VipButton", "wait 3");
                Assert.True(PetModule.Instance.HasPet(20002));
                Assert.Contains("宠物哈姆", ShopModule.Instance.vipConfig.GetVipDataById(2).reward_chij);
                Assert.DoesNotContain("宠物", ShopModule.Instance.vipConfig.GetVipDataById(1).reward_chij);
            }
        }

        [Fact]
        public void GiftOffersShowWhenCalledStayUnpaidCloseAndTheStoresAnswerGrantsThemOnce()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                GoodGiftConfig gifts = ShopModule.Instance.goodGiftConfig;
                // With the flag at None, ShowGoodGiftEver opens the first gift window.
                gifts.ShowGoodGiftEver();
                game.Run("wait 1");
                Assert.True(UISystem.Instance.IsOpening(GoodGiftOneUI.UIName));
                Assert.Equal("0.1元购买", game.Label("GoodGiftOneUI/BuyBtn/Label"));
                // Character 10001's level is kept so the test can show that confirming alone does
                // not level it up.
                int level = CharacterModule.Instance.GetCharacter(10001).level;
                game.Run("click UISystem/Root/GoodGiftOneUI/BuyBtn", "wait 1");
                Assert.Equal("是否花费¥0.1购买满级礼包？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                Assert.Equal(level, CharacterModule.Instance.GetCharacter(10001).level);
                Assert.Equal(GoodGiftConfig.GoodGiftStat.None, gifts.GoodGiftStatFlag);

                // The full-level gift sets 10001 to its maximum level and marks the first gift as
                // bought. After the wait, the first window is closed and the second is open.
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.buyFullGradeGift).ToString());
                Assert.Equal(CharacterModule.Instance.FindCharacterMaxLevel(10001), CharacterModule.Instance.GetCharacter(10001).level);
                Assert.Equal(GoodGiftConfig.GoodGiftStat.OneGetTwoNoThreeNo, gifts.GoodGiftStatFlag);
                game.Run("wait 3");
                Assert.False(UISystem.Instance.IsOpening(GoodGiftOneUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(GoodGiftTwoUI.UIName));

                int magnets = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet);
                int gold = PlayerModule.Instance.GetGold();
                // The box is cancelled here, yet the store's reply at the next line still grants 3
                // magnets and 3000 gold, so granting depends only on that reply and not on the box
                // choice.
                game.Run("click UISystem/Root/GoodGiftTwoUI/BuyBtn", "wait 1", "click " + MsgBox + "Cancel", "wait 1");
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.buyTeHuiuGift).ToString());
                Assert.Equal(magnets + 3, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
                Assert.Equal(gold + 3000, PlayerModule.Instance.GetGold());
                Assert.Equal(GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo, gifts.GoodGiftStatFlag);
                game.Run("wait 3");
                Assert.True(UISystem.Instance.IsOpening(GoodGiftThreeUI.UIName));
                game.Run("click UISystem/Root/GoodGiftThreeUI/CloseButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(GoodGiftThreeUI.UIName));

                game.Player.Boot();
                game.Run("wait 8");
                // After the reload, the flag and the gold are the same as before. ShowGoodGiftEver
                // now opens the third window instead of the first, so the flag decides which offer
                // is shown.
                Assert.Equal(GoodGiftConfig.GoodGiftStat.OneGetTwoGetThreeNo, ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag);
                Assert.Equal(gold + 3000, PlayerModule.Instance.GetGold());
                ShopModule.Instance.goodGiftConfig.ShowGoodGiftEver();
                game.Run("wait 1");
                Assert.True(UISystem.Instance.IsOpening(GoodGiftThreeUI.UIName));
                Assert.False(UISystem.Instance.IsOpening(GoodGiftOneUI.UIName));

                UISystem.Instance.ShowUI(GoodGiftPlayerUI.UIName);
                game.Run("wait 1");
                // The title shows one of two characters, and the expected text below picks price
                // 10 for the first name and 15 for the other.
                string name = game.Label("GoodGiftPlayerUI/Title/Value");
                Assert.Contains(name, new[] { "孙小猴", "开胃奶" });
                game.Run("click UISystem/Root/GoodGiftPlayerUI/GetBtn", "wait 1");
                Assert.Equal("是否花费￥" + (name == "孙小猴" ? 10 : 15) + "购买" + name + "？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1", "click UISystem/Root/GoodGiftPlayerUI/ExitBtn", "wait 1");
                // The matching character, 10002 or 10003, is still not owned, since no store reply
                // follows the confirm.
                Assert.False(CharacterModule.Instance.FindCharacter(name == "孙小猴" ? 10002 : 10003));
                Assert.False(UISystem.Instance.IsOpening(GoodGiftPlayerUI.UIName));
            }
        }

        [Fact]
        public void PetOfferBeforeARunStaysUnpaidAndTheStoresAnswerGrantsThePetAndStartsTheRun()
        {
            using (var game = new GameSession())
            {
                // Goes from the menu to character select, then to level select, and picks the
                // first level, so the pet offer appears where a run is about to start.
                game.Run("wait 8", "click " + Menu + "EnterGame/MissionEnterButton", "wait 3",
                    "click UISystem/Root/CharacterSelectUI/BottomBar/Bottom/EnterGameBtn", "wait 5",
                    "click UISystem/Root/SelectLevelUI/Scroll View/UIGrid/LevelItem01", "wait 2");
                UISystem.Instance.ShowUI(GoodGiftPetUI.UIName); // as LevelConditionUIMgr.RandomGiftOrEnterGame does
                // enterType is set to SelectLevel after the window opens; with this setting, the
                // store's reply at the next purchase is expected to close the offer and open
                // GameUI.
                UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.SelectLevel;
                game.Run("wait 1");
                Assert.Equal("小鹿", game.Label("GoodGiftPetUI/Title/Value"));
                game.Run("click UISystem/Root/GoodGiftPetUI/GetBtn", "wait 1");
                Assert.Equal("是否花费￥12购买宠物小鹿？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                // Confirming leaves pet 20003 not owned and the offer still open, waiting for the
                // store.
                Assert.False(PetModule.Instance.HasPet(20003));
                Assert.True(UISystem.Instance.IsOpening(GoodGiftPetUI.UIName));

                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.pet_20003).ToString());
                game.Run("wait 4");
                Assert.True(PetModule.Instance.HasPet(20003));
                Assert.False(UISystem.Instance.IsOpening(GoodGiftPetUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(GameUI.UIName));
            }
        }

        [Fact]
        public void GiftCenterShowsItsOffersStateFromTheSaveStaysUnpaidAndTheStoresAnswerGrantsTheOffer()
        {
            using (var game = new GameSession())
            {
                const string Center = "UISystem/Root/GiftCenterUI/Anim/";
                game.Run("wait 8");
                // The flag is set and then Boot runs, so the gift center must build its buttons
                // from the saved state rather than from memory.
                ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag = GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeNo;
                game.Player.Boot();
                game.Run("wait 8", "click " + Menu + "ExchangeGiftButton", "wait 2");
                Assert.Equal("0.1元购买", game.Label(Center + "TopBg/btn_one/la"));
                // Because the flag marks Two as bought, btn_two is the only button that is not
                // shown; btn_one and btn_three are offered.
                Assert.True(game.Shows("click " + Center + "TopBg/btn_one"));
                Assert.False(game.Shows("click " + Center + "MiddleBg/btn_two"));
                Assert.True(game.Shows("click " + Center + "BottomBg/btn_three"));

                int caps = ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.ProtectiveCap);
                int gold = PlayerModule.Instance.GetGold();
                game.Run("click " + Center + "TopBg/btn_one", "wait 1");
                Assert.Equal("是否花费¥0.1购买极速礼包？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                Assert.Equal(gold, PlayerModule.Instance.GetGold());
                Assert.True(game.Shows("click " + Center + "TopBg/btn_one"));

                // Buying through btn_one gives 3 protective caps and 3000 gold, and the success
                // panel shows x3000. The flag changes its Three part to Get, so btn_one maps to
                // the Three slot and is then hidden.
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.buyJiSuGift).ToString());
                Assert.Equal(caps + 3, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.ProtectiveCap));
                Assert.Equal(gold + 3000, PlayerModule.Instance.GetGold());
                Assert.Equal("x3000", game.Label("GiftCenterUI/SuccessPanel/Anim/Reward03/Num"));
                Assert.Equal(GoodGiftConfig.GoodGiftStat.OneNoTwoGetThreeGet, ShopModule.Instance.goodGiftConfig.GoodGiftStatFlag);
                Assert.False(game.Shows("click " + Center + "TopBg/btn_one"));

                // Closing the center leaves the menu's ExchangeGiftButton clickable, so the center
                // can still be opened again.
                game.Run("click " + Center + "close_btn", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(GiftCenterUI.UIName));
                Assert.True(game.Shows("click " + Menu + "ExchangeGiftButton"));
            }
        }

        [Fact]
        public void MonthCardOfferStaysUnpaidAndTheStoresAnswerStartsTheMonthCard()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                UISystem.Instance.ShowUI(MonthCardTipUI.UIName);
                game.Run("wait 1", "click UISystem/Root/MonthCardTipUI/BuyBtn", "wait 1");
                Assert.Equal("花费15元购买月卡？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                // Confirming the 15 yuan card leaves zero days; only the store's reply starts the
                // card.
                Assert.Equal(0, ShopModule.Instance.GetMonthCardDays());

                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.monthCard).ToString());
                // The reply sets 30 days and adds the price, 15, to the recharge record.
                Assert.Equal(30, ShopModule.Instance.GetMonthCardDays());
                Assert.Equal(15, ShopModule.Instance.vipConfig.GetRechargeRecord.count);
                game.Run("click UISystem/Root/MonthCardTipUI/CloseButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(MonthCardTipUI.UIName));

                game.Player.Boot();
                game.Run("wait 8");
                Assert.Equal(30, ShopModule.Instance.GetMonthCardDays());
                // After the reload the card still has 30 days; claiming once through GetButton
                // uses one day, leaving 29.
                game.Run("click UISystem/Root/MenuUI/MonthCard/Anim/GetButton", "wait 1");
                Assert.Equal(29, ShopModule.Instance.GetMonthCardDays());
            }
        }

        [Fact]
        public void LotteryDrawCostsGoldGrantsAWeightedPrizeAndFallsBackToTheShortageOfferAndTheTenDraw()
        {
            using (var game = new GameSession())
            {
                const string Lottery = "UISystem/Root/LotteryUI/";
                game.Run("wait 8");
                // HandleGold is given the difference, so gold ends at exactly 1500; for example,
                // with 200 it adds 1300.
                PlayerModule.Instance.HandleGold(1500 - PlayerModule.Instance.GetGold(), true);
                game.Run("click " + Menu + "LotteryButton", "wait 2");
                Assert.Equal("1000", game.Label(Lottery + "Animation/Single/Price/Label"));
                // Counts are taken just before the draw so that gold and the prize can be checked
                // as differences.
                var before = Counts();
                game.Run("click " + Lottery + "Animation/Single/BuyButton", "wait 2");

                string name = game.Label(Lottery + "SuccessPanel/Name");
                string num = game.Label("SuccessPanel/RewardParent/LotteryPrizeItem01/Num");
                // The prize is found by its displayed name and its label x followed by the amount;
                // Single throws if no table entry matches or if more than one does.
                var prize = Prizes().Single(p => RewardTools.GetSingleRewardName(p.Key) == name && "x" + p.Value == num);
                var after = Counts();
                foreach (string type in before.Keys)
                    Assert.Equal(before[type] + (type == "Gold" ? -1000 : 0) + (type == prize.Key ? prize.Value : 0), after[type]);

                // Gold is set to 999, one below the 1000 price, so Again cannot pay and shows the
                // offer of 10000 gold for 5 yuan instead.
                PlayerModule.Instance.HandleGold(999 - after["Gold"], true);
                game.Run("click " + Lottery + "SuccessPanel/AgainButton", "wait 1");
                Assert.Equal("花费5元购买10000金币？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                Assert.Equal(999, PlayerModule.Instance.GetGold());
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.gold_10000).ToString());
                // Confirming keeps gold at 999, and the store's reply adds 10000, giving 10999.
                Assert.Equal(10999, PlayerModule.Instance.GetGold());

                // Ten draws are sold for money through the store. Before the reply, the second
                // prize slot has no label; after the reply and the wait, a tenth slot exists.
                game.Run("click " + Lottery + "SuccessPanel/ConfirmButton", "click " + Lottery + "Animation/More/BuyButton", "wait 1");
                Assert.Equal("花费10元抽奖十次？", game.Label(MsgBox + "Info"));
                game.Run("click " + MsgBox + "Confirm", "wait 1");
                Assert.Null(game.Label("LotteryPrizeItem02/Num"));
                DeviceManager.Instance.OnPurcaseSuccess(((int)IAPItem.adventureReward_10).ToString());
                game.Run("wait 6");
                Assert.NotNull(game.Label("LotteryPrizeItem10/Num"));
                // The ten draws cost no gold and can only add prizes, so gold cannot be below
                // 10999.
                Assert.True(PlayerModule.Instance.GetGold() >= 10999);

                int gold = PlayerModule.Instance.GetGold();
                game.Player.Boot();
                game.Run("wait 8");
                // Gold read just before Boot must be unchanged after it, so the lottery's prizes
                // are saved.
                Assert.Equal(gold, PlayerModule.Instance.GetGold());
            }
        }

        [Fact]
        public void MessageBoxesShowTheirTextWithThePriceAndNeitherConfirmNorCancelPaysHere()
        {
            using (var game = new GameSession())
            {
                game.Run("wait 8");
                int diamonds = PlayerModule.Instance.GetDiamond();
                // The shortage box quotes 6 yuan for 70 diamonds. Cancel closes it, and a failure
                // reply from the store then leaves diamonds unchanged.
                gFunction.DiamondShortageTips();
                game.Run("wait 1");
                Assert.Equal("花费6元购买70钻石？", game.Label(MsgBox + "Info"));
                Assert.Equal("购买", game.Label(MsgBox + "Confirm/Label"));
                game.Run("click " + MsgBox + "Cancel", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(MsgBoxUI.UIName));
                DeviceManager.Instance.OnPurchaseFailure("cancelled");
                Assert.Equal(diamonds, PlayerModule.Instance.GetDiamond());

                // A month card box opened through BuyItem closes on confirm, yet grants no card
                // days, no recharge record and no diamonds.
                gFunction.BuyItem("花费15元购买月卡？", MsgBoxUIMgr.CallType.BuyMonthCard, 15, 15);
                game.Run("wait 1", "click " + MsgBox + "Confirm", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(MsgBoxUI.UIName));
                Assert.Equal(0, ShopModule.Instance.GetMonthCardDays());
                Assert.Equal(0, ShopModule.Instance.vipConfig.GetRechargeRecord.count);
                Assert.Equal(diamonds, PlayerModule.Instance.GetDiamond());
            }
        }

        // The lottery table's prizes (type and amount).
        static List<KeyValuePair<string, int>> Prizes()
        {
            // The lottery table is read from the XML file beside the test binaries, so that file
            // must be copied to the output folder.
            XDocument doc = XDocument.Load(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/Xml/LotteryConfig.xml"));
            // Each Prize element gives its Type text and its Num as an int. Casting a missing Num
            // throws, while a missing Type gives null.
            return doc.Root.Elements("Prize").Select(p => new KeyValuePair<string, int>((string)p.Element("Type"), (int)p.Element("Num"))).ToList();
        }

        // What the player holds of each currency and item a lottery prize can be.
        static Dictionary<string, int> Counts()
        {
            // Keys are Gold, Diamond and the names of three item types, and they must match the
            // Type strings in the lottery table for a prize to be counted.
            var counts = new Dictionary<string, int>();
            counts["Gold"] = PlayerModule.Instance.GetGold();
            counts["Diamond"] = PlayerModule.Instance.GetDiamond();
            foreach (ActiveItemType t in new[] { ActiveItemType.Magnet, ActiveItemType.Spinach, ActiveItemType.ProtectiveCap })
                counts[t.ToString()] = ActiveItemModule.Instance.GetCurrentNum(t);
            return counts;
        }
    }
}

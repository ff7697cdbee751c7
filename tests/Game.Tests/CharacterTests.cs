/*
 * Drives the character select screen and the pet, shop, upgrade and intensify screens by clicking
 * UI paths on a fresh save, then checks labels, module state and, after a restart, what was saved.
 * Each test starts from ToCharacterSelect. Fragment, gold and item counts are set directly through
 * the modules, so costs can be read off as differences. Purchases for money are confirmed but must
 * leave owned items and currency unchanged.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Characters, pets and props, from the character select screen.
    public class CharacterTests
    {
        /// <summary>
        /// Path prefixes joined with a child path in click commands; Label matches on path endings,
        /// so shorter suffixes are used there.
        /// </summary>
        const string Select = "UISystem/Root/CharacterSelectUI/";
        const string Upgrade = "UISystem/Root/CharacterUpgradeUI/BottomBar/Bottom/";
        const string Pet = "UISystem/Root/PetUI/";
        const string Shop = "UISystem/Root/PropShopUI/Animation/";
        const string MsgConfirm = "UISystem/Root/MsgBoxUI/Confirm";

        // A fresh save on the character select screen; config, if given, is the server's
        // "tutorial,testVersion,payKey" answer (the game restarts to read it).
        static GameSession ToCharacterSelect(string config = null)
        {
            var game = new GameSession();
            if (config != null) game.UseGameConfig(config);
            game.Run("wait 8", "click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3");
            return game;
        }

        /// <summary>
        /// Reboots the player on the same save and waits for start-up, so later checks read what
        /// was persisted.
        /// </summary>
        static void Restart(GameSession game)
        {
            game.Player.Boot();
            game.Run("wait 8");
        }

        [Fact]
        public void LeftAndRightBrowseTheCharactersAndTheTeamTakesTheChoice()
        {
            using (var game = ToCharacterSelect())
            {
                // One right from the first character, 白小飞 (10001), selects 孙小候 (10002); the team
                // switches at once and its object under Boot/TeamManager changes from XiaoFei to
                // XiaoHou.
                game.Run("click " + Select + "Middle/RightBtn", "wait 2");
                Assert.Equal("孙小候", game.Label("InfoPanel/CharacterNameLabel"));
                Assert.Equal("Lv.1", game.Label("InfoPanel/CharacterLevelLabel"));
                Assert.Equal("磁铁效果时间增加50%", game.Label("InfoPanel/CharacterSkillDesLabel"));
                Assert.Equal(10002, TeamManager.Instance.Character.id);
                Assert.NotNull(GameObject.Find("Boot/TeamManager/XiaoHou"));
                Assert.Null(GameObject.Find("Boot/TeamManager/XiaoFei"));

                // Two lefts from 10002 pass 10001 and reach the gift slot, which fills InfoPanel2
                // rather than InfoPanel; one right returns to 10001 and the team takes it again.
                game.Run("click " + Select + "Middle/LeftBtn", "wait 2", "click " + Select + "Middle/LeftBtn", "wait 2");
                Assert.Equal("超值角色礼包", game.Label("InfoPanel2/CharacterNameLabel"));
                game.Run("click " + Select + "Middle/RightBtn", "wait 2");
                Assert.Equal("白小飞", game.Label("InfoPanel/CharacterNameLabel"));
                Assert.Equal(10001, TeamManager.Instance.Character.id);
            }
        }

        [Fact]
        public void UnlockingSpendsTheCharactersFragmentsOrOffersAnUnpaidPurchase()
        {
            using (var game = ToCharacterSelect())
            {
                // After a first session that saved nothing to the user table, the new character's uid is its own.
                Restart(game);
                // Fragment 1103 is what unlocking 10002 spends: 35 drops to 15, a cost of 20, and
                // the button then reads 升级 (upgrade).
                FragmentModule.GetInstance().SetFragmentNum(1103, 35);
                game.Run("click UISystem/Root/MenuUI/Menu/BottomBar/EnterGame/MissionEnterButton", "wait 3",
                    "click " + Select + "Middle/RightBtn", "wait 2", "click " + Select + "BottomBar/Bottom/UpgradeBtn", "wait 1");
                Assert.True(CharacterModule.Instance.FindCharacter(10002));
                Assert.Equal(15, FragmentModule.GetInstance().GetCurrentFragmentNum(1103));
                Assert.Equal("升级", game.Label("UpgradeBtn/Label"));

                // The third character, 10003, is offered only for money (15 yuan); confirming
                // leaves it unowned.
                game.Run("click " + Select + "Middle/RightBtn", "wait 2", "click " + Select + "BottomBar/Bottom/UpgradeBtn", "wait 1");
                Assert.Equal("花费15元购买凯威奶？", game.Label("MsgBoxUI/Info"));
                game.Run("click " + MsgConfirm, "wait 1");
                Assert.False(CharacterModule.Instance.FindCharacter(10003));
                // Back on 10002 the same button opens its upgrade screen; one upgrade takes 15
                // fragments to 5, so level 1 to 2 costs 10, and both values survive the restart.
                game.Run("click " + Select + "Middle/LeftBtn", "wait 2", "click " + Select + "BottomBar/Bottom/UpgradeBtn", "wait 2",
                    "click " + Upgrade + "UpgradeButton", "wait 1");

                Restart(game);
                Assert.Equal(2, CharacterModule.Instance.GetCharacter(10002).level);
                Assert.Equal(5, FragmentModule.GetInstance().GetCurrentFragmentNum(1103));
            }
        }

        [Fact]
        public void UpgradeSpendsEachLevelsFragmentsRefusesWhenShortAndStopsAtTheTop()
        {
            using (var game = ToCharacterSelect())
            {
                // 10001 spends fragment 1100: two upgrades take 35 to 5, 30 for levels 1 to 3; the
                // intensify test shows level 2 costs 10, so level 3 costs 20.
                FragmentModule.GetInstance().SetFragmentNum(1100, 35);
                game.Run("click " + Select + "BottomBar/Bottom/UpgradeBtn", "wait 2");
                game.Run("click " + Upgrade + "UpgradeButton", "click " + Upgrade + "UpgradeButton", "wait 1");
                Assert.Equal("目前: LV.3", game.Label("Current/Level"));
                Assert.Equal("+10%", game.Label("Current/GoldAdd/Label"));
                Assert.Equal(5, FragmentModule.GetInstance().GetCurrentFragmentNum(1100));

                // With 5 left the prompt reports 5 short, so the next level costs 10; confirming
                // that offer and then the GodButton offer leaves the level at 3.
                game.Run("click " + Upgrade + "UpgradeButton", "wait 1");
                Assert.Equal("还差5个碎片，是否直接升级？", game.Label("MsgBoxUI/Info"));
                game.Run("click " + MsgConfirm, "click " + Upgrade + "GodButton", "wait 1", "click " + MsgConfirm, "wait 1");
                Assert.Equal(3, CharacterModule.Instance.GetCharacter(10001).level);

                // At 75 two upgrades reach level 5, the top: Label3 shows and the GodButton is
                // gone. A third click still leaves 5, so these steps together spend 70, and level
                // 5 survives the restart.
                FragmentModule.GetInstance().SetFragmentNum(1100, 75);
                game.Run("click " + Upgrade + "UpgradeButton", "click " + Upgrade + "UpgradeButton", "wait 1");
                Assert.Equal("目前: LV.5", game.Label("Current/Level"));
                Assert.True(game.Shows("label " + Upgrade + "UpgradeButton/Label3"));
                Assert.False(game.Shows("click " + Upgrade + "GodButton"));
                game.Run("click " + Upgrade + "UpgradeButton", "wait 1");
                Assert.Equal(5, FragmentModule.GetInstance().GetCurrentFragmentNum(1100));

                Restart(game);
                Assert.Equal(5, CharacterModule.Instance.GetCharacter(10001).level);
            }
        }

        [Fact]
        public void TheCharacterGiftShowsOnItsSlotWithPayKeyAndItsPurchaseStaysUnpaid()
        {
            // This config turns payKey on, with the tutorial and test version off.
            using (var game = ToCharacterSelect("false,False,true"))
            {
                string left = game.Label("CharsGiftBtn/LabelTime");
                // Two seconds after moving to the gift slot the gift screen is still closed; it
                // opens within three more, and the slot's countdown has changed since it was first
                // read.
                game.Run("click " + Select + "Middle/LeftBtn", "wait 2");
                Assert.False(UISystem.Instance.IsOpening(CharGiftUI.UIName));
                game.Run("wait 3");
                Assert.True(UISystem.Instance.IsOpening(CharGiftUI.UIName));
                Assert.NotEqual(left, game.Label("CharsGiftBtn/LabelTime"));
                // The buy button carries a countdown just under three days, which changes within
                // two seconds.
                string time = game.Label("Anim/BuyBtn/LabelTime");
                game.Run("wait 2");
                Assert.StartsWith("2天23时59分", game.Label("Anim/BuyBtn/LabelTime"));
                Assert.NotEqual(time, game.Label("Anim/BuyBtn/LabelTime"));

                // After the buy click the roster holds two characters; closing returns to
                // character select, and GetBtn opens the gift screen again.
                game.Run("click UISystem/Root/CharGiftUI/Anim/BuyBtn", "wait 1");
                Assert.Equal(2, CharacterModule.Instance.GetCharacters().Count);
                game.Run("click UISystem/Root/CharGiftUI/Anim/CloseButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(CharGiftUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(CharacterSelectUI.UIName));

                game.Run("click " + Select + "BottomBar/GetBtn", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(CharGiftUI.UIName));
            }
        }

        [Fact]
        public void PetsAreBoughtWithGoldCalledIntoTheTeamAndUpgraded()
        {
            using (var game = ToCharacterSelect())
            {
                // With only the first 2000 gold the buy fails, and a message box opens instead of
                // a pet.
                PlayerModule.Instance.HandleGold(2000, true);
                game.Run("click " + Select + "BottomBar/Bottom/PetBtn", "wait 3", "click " + Pet + "BottomBar/Bottom/LeftBtn", "wait 1");
                Assert.False(PetModule.Instance.HasPet(20001));
                Assert.True(UISystem.Instance.IsOpening(MsgBoxUI.UIName));

                // After a second 2000 the same button buys pet 20001, leaving 1000 gold; the pet
                // joins the team and its call button reads 休息 (rest).
                PlayerModule.Instance.HandleGold(2000, true);
                game.Run("click UISystem/Root/MsgBoxUI/Cancel", "click " + Pet + "BottomBar/Bottom/LeftBtn", "wait 1");
                Assert.True(PetModule.Instance.HasPet(20001));
                Assert.Equal(1000, PlayerModule.Instance.GetGold());
                Assert.Equal("休息", game.Label("CallBtn/Label"));
                Assert.Equal(20001, TeamManager.Instance.Pet.id);

                // Calling toggles: the button turns to 出战 and no pet is current. A second click
                // calls it back, and the left button then upgrades it to Lv.2 for the last 1000
                // gold.
                game.Run("click " + Pet + "Middle/Panel/Anchor/Button/CallBtn");
                Assert.Equal("出战", game.Label("CallBtn/Label"));
                Assert.Null(PetModule.Instance.GetCurrentPet());
                game.Run("click " + Pet + "Middle/Panel/Anchor/Button/CallBtn", "click " + Pet + "BottomBar/Bottom/LeftBtn", "wait 1");
                Assert.Equal("Lv.2", game.Label("InfoPanel/PetLevelLabel"));
                Assert.Equal(0, PlayerModule.Instance.GetGold());

                // Browsing right to 哈姆 (20002) moves the team to it. After the restart the current
                // pet has level 2, so the upgrade was saved.
                game.Run("click " + Pet + "Middle/RightBtn", "wait 2");
                Assert.Equal("哈姆", game.Label("InfoPanel/PetNameLabel"));
                Assert.Equal(20002, TeamManager.Instance.Pet.id);

                Restart(game);
                Assert.Equal(2, PetModule.Instance.GetCurrentPet().level);
            }
        }

        [Fact]
        public void ThePetGiftsPurchaseStaysUnpaidAndClosingReturnsToThePets()
        {
            using (var game = ToCharacterSelect())
            {
                // The pet count is taken first, so the confirmed 20-yuan gift purchase can be
                // shown to add no pet.
                int pets = PetModule.Instance.GetPetCount();
                game.Run("click " + Select + "BottomBar/Bottom/PetBtn", "wait 3", "click " + Pet + "Middle/LeftBtn", "wait 2");
                game.Run("click " + Pet + "BottomBar/getBtn", "wait 1", "click UISystem/Root/PetGiftUI/Anim/BuyBtn", "wait 1");
                Assert.Equal("花费20元购买宠物礼包？", game.Label("MsgBoxUI/Info"));
                game.Run("click " + MsgConfirm, "wait 1");
                Assert.Equal(pets, PetModule.Instance.GetPetCount());
                game.Run("click UISystem/Root/PetGiftUI/Anim/CloseButton", "wait 1");
                Assert.False(UISystem.Instance.IsOpening(PetGiftUI.UIName));
                Assert.True(UISystem.Instance.IsOpening(PetUI.UIName));
            }
        }

        [Fact]
        public void TheShopSellsActiveItemsUpToTheirStackAndPassiveItemsOnlyThroughTheStore()
        {
            using (var game = ToCharacterSelect())
            {
                PlayerModule.Instance.HandleGold(500, true);
                game.Run("click " + Select + "BottomBar/Bottom/ShopBtn", "wait 3");
                // ShopItem01 sells magnets: of three buys from 500 gold, two go through (x2, 100
                // gold left) and the third opens a message box.
                for (int i = 0; i < 3; i++) game.Run("click " + Shop + "ActivePanel/ShopItem01/BuyBtn");
                Assert.Equal("x2", game.Label("ShopItem01/Num"));
                Assert.Equal(100, PlayerModule.Instance.GetGold());
                Assert.True(UISystem.Instance.IsOpening(MsgBoxUI.UIName));

                game.Run("click UISystem/Root/MsgBoxUI/Cancel");
                // Gold 100 + 900 = 1000 and magnets 2 + 97 = 99; at 99 the buy is refused, the
                // count stays 99 and the gold stays 1000.
                PlayerModule.Instance.HandleGold(900, true);
                ActiveItemModule.Instance.AddActiveItem(ActiveItemType.Magnet, 97);
                game.Run("click " + Shop + "ActivePanel/ShopItem01/BuyBtn");
                Assert.Equal(99, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
                Assert.Equal(1000, PlayerModule.Instance.GetGold());

                // Confirming the passive item's money purchase leaves it unpurchased.
                game.Run("click " + Shop + "PassiveButton", "click " + Shop + "PassivePanel/Item01/BuyButton", "wait 1", "click " + MsgConfirm, "wait 1");
                Assert.False(PassiveItemModule.GetInstance().IsPurchased(PassiveItemType.LuckyHamburger));

                Restart(game);
                Assert.Equal(99, ActiveItemModule.Instance.GetCurrentNum(ActiveItemType.Magnet));
            }
        }

        [Fact]
        public void PropUpgradeSpendsFragmentsAndTheShortageOfferStaysUnpaid()
        {
            using (var game = ToCharacterSelect())
            {
                // Fragment 1011 is the magnet's: upgrading to Lv.2 takes 7 down to 2, a cost of 5.
                // Confirming the next level's shortage offer leaves the level at 2.
                FragmentModule.GetInstance().SetFragmentNum(1011, 7);
                game.Run("click " + Select + "BottomBar/Bottom/ShopBtn", "wait 3", "click " + Shop + "ActivePanel/ShopItem01/UpgradeBtn", "wait 1");
                game.Run("click UISystem/Root/PropUpgradeUI/Animation/UpgradeButton", "wait 2");
                Assert.Equal("Lv.2", game.Label("PropUpgradeUI/Animation/Level"));
                Assert.Equal(2, ActiveItemModule.Instance.GetCurrentFragment(ActiveItemType.Magnet));

                game.Run("click UISystem/Root/PropUpgradeUI/Animation/UpgradeButton", "wait 1");
                Assert.True(UISystem.Instance.IsOpening(MsgBoxUI.UIName));
                game.Run("click " + MsgConfirm, "wait 1");
                Assert.Equal(2, ActiveItemModule.Instance.GetCurrentLevel(ActiveItemType.Magnet));

                Restart(game);
                Assert.Equal(2, ActiveItemModule.Instance.GetCurrentLevel(ActiveItemType.Magnet));
                Assert.Equal(2, FragmentModule.GetInstance().GetCurrentFragmentNum(1011));
            }
        }

        [Fact]
        public void IntensifyListsTheTeamAndPropsAndEachButtonRaisesItsLevel()
        {
            // Here payKey is off. The pet is bought first, so the intensify list holds it between
            // the character and the magnet; the 4200 gold covers the pet and its level.
            using (var game = ToCharacterSelect("false,False,false"))
            {
                PlayerModule.Instance.HandleGold(4200, true);
                FragmentModule.GetInstance().SetFragmentNum(1100, 25);
                FragmentModule.GetInstance().SetFragmentNum(1011, 6);
                game.Run("click " + Select + "BottomBar/Bottom/PetBtn", "wait 3", "click " + Pet + "BottomBar/Bottom/LeftBtn", "wait 1",
                    "click UISystem/Root/TopStatusUI/Main/BackButton", "wait 3", "click " + Select + "BottomBar/Bottom/EnterGameBtn", "wait 5",
                    "click UISystem/Root/SelectLevelUI/Scroll View/UIGrid/LevelItem01", "wait 2",
                    "click UISystem/Root/LevelConditionUI/LevelCondition/IntensifyBtn", "wait 2");
                Assert.Equal("提升可可等级", game.Label("IntensifyItem02/Name"));
                Assert.Equal("提升磁铁等级", game.Label("IntensifyItem03/Name"));

                // Each UpBtn raises one entry from level 1 to 2 of 5: the character for 10 of
                // fragment 1100 (25 to 15), the magnet for 5 of 1011 (6 to 1), and the pet with
                // the rest of the gold, which the top bar shows as 0.
                for (int i = 1; i <= 3; i++) game.Run("click UISystem/Root/IntensifyUI/Scroll View/UIGrid/IntensifyItem0" + i + "/UpBtn");
                Assert.Equal("等级 2/5", game.Label("IntensifyItem01/Level"));
                Assert.Equal("等级 2/5", game.Label("IntensifyItem02/Level"));
                Assert.Equal("等级 2/5", game.Label("IntensifyItem03/Level"));
                Assert.Equal(15, FragmentModule.GetInstance().GetCurrentFragmentNum(1100));
                Assert.Equal(1, FragmentModule.GetInstance().GetCurrentFragmentNum(1011));
                Assert.Equal(0, PlayerModule.Instance.GetGold());
                Assert.Equal("0", game.Label("TopStatusUI/Main/Gold/Value"));
            }
        }
    }
}

/*
 * Runs the pet selection screen. On open it gathers the level-1 config entry of each pet into
 * petDataList and petDataDict, copies owned levels into them, decides which slot is centred, lays
 * out the four icons (three pets plus a gift slot), and walks the team character and pet into
 * place with iTween. UpdataPetInfo is the central refresh: it maps an index in pets to petData and
 * petTempData, then rewrites buttons, labels and skill text. Purchase, upgrade, equip and carousel
 * handlers change state and then call it again. Closing locks the buttons, animates the characters
 * back, and saves the shown pet id.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class PetUIMgr : BaseUIMgr
{
    /// <summary>
    /// View object created in Init. Every handler reads its widgets, so Init must run before Open
    /// or any click.
    /// </summary>
    public PetUI petUI;
    /// <summary>
    /// Pet table copied from PetModule in Init. GetPetGiftSuccess does nothing while this is still
    /// null, that is, before Init has run.
    /// </summary>
    private PetConfig petConfig;
    private PetConstSkillConfig constSkillConfig;
    private PetAddSkillConfig addSkillConfig;
    /// <summary>
    /// Position in pets of the centred slot. The carousel switches handle 0 to 3. The value
    /// GetPetsListLength()-1 is treated as the gift slot rather than a pet.
    /// </summary>
    private int index;
    /// <summary>
    /// Keyed by config key, while later lookups use petData.id, so the key is expected to equal the
    /// pet id. The same PetData objects are added here and to petDataList, so a level written
    /// through one is seen through the other.
    /// </summary>
    private Dictionary<int, PetData> petDataDict = new Dictionary<int, PetData>();
    /// <summary>
    /// Level-1 config entries in the order of petConfig.GetDic(). Open only appends to it;
    /// GetPetGiftSuccess clears and rebuilds it.
    /// </summary>
    private List<PetData> petDataList = new List<PetData>();
    /// <summary>
    /// Entry from pets for the pet slot last shown. It carries the id and the owned level used to
    /// look up petTempData.
    /// </summary>
    private PetData petData;
    /// <summary>
    /// Array snapshot of petDataList, taken at the end of Open and GetPetGiftSuccess. UpdataPetInfo
    /// and the carousel coroutines index into it.
    /// </summary>
    private PetData[] pets;
    /// <summary>
    /// Config row for petData's id at its current level. It supplies the name, bonuses and skill
    /// ids, and is read by the call button, GetCurPetData and ClosePetUI. Showing the gift slot
    /// leaves it unchanged.
    /// </summary>
    private PetData petTempData;
    /// <summary>
    /// Id of the team's current pet, captured in Open and ResetPos.
    /// </summary>
    private int id_temp;
    /// <summary>
    /// Skill text assembled in UpdataPetInfo and emptied after it is shown, so the next call starts
    /// from nothing.
    /// </summary>
    private string jineng;
    /// <summary>
    /// Transform of Boot/TeamManager. It parents the gift model and is passed to ChangeTeamPet.
    /// </summary>
    private Transform Formation = null;
    private MecanimControl mecanimControl;
    /// <summary>
    /// Gift model created when the gift slot is shown. It is destroyed on any carousel move, on
    /// close, and after the gift is obtained. Open reads non-null as "the gift slot was showing".
    /// </summary>
    private GameObject petGift = null;
    /// <summary>
    /// Set by a select-arrow click and cleared at the end of its coroutine. While it is true,
    /// further arrow clicks only play a sound.
    /// </summary>
    private bool isChangePet = false;
    /// <summary>
    /// Cleared in Open. ResetPos sets it when the team pet id is 20001, 20002 or 20003; otherwise
    /// Open centres 20001 itself.
    /// </summary>
    private bool isChecked = false;

    // 构造函数
    public PetUIMgr()
    {
        // Registers under PetUI.UIName at construction, so the UI system can reach this manager
        // before Init.
        UISystem.Instance.RegisterUIMgr(PetUI.UIName, this);
    }
    public override void Init()
    {
        // Builds the view and caches the three tables and the character's MecanimControl. Button
        // handlers are bound only here, so it must precede Open.
        petUI = new PetUI();
        petConfig = PetModule.Instance.petConfig;
        constSkillConfig = PetModule.Instance.petConstSkillConfig;
        addSkillConfig = PetModule.Instance.petAddSkillConfig;
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        // Found once by scene path. If Boot/TeamManager is missing, GameObject.Find returns null
        // and .transform throws here.
        Formation = GameObject.Find("Boot/TeamManager").transform;
        
        UIEventListener.Get(petUI.leftButton).onClick = OnClickLeftButton;
        // buyButton shares leftButton's handler. That handler branches on the left label's text,
        // so the buy button acts through whatever purchase path the label currently selects.
        UIEventListener.Get(petUI.buyButton).onClick = OnClickLeftButton;
        UIEventListener.Get(petUI.rightButton).onClick = OnClickRightButton;
        UIEventListener.Get(petUI.leftSelectButton).onClick = OnClickLeftSelectButton;
        UIEventListener.Get(petUI.rightSelectButton).onClick = OnClickRightSelectButton;
        UIEventListener.Get(petUI.callButton).onClick = OnClickCallButton;
        UIEventListener.Get(petUI.getBtn).onClick = OnClickGetButton;
        // Resets the UI tweens on leftButton's two child objects before first use.
        UISystem.Instance.ResetUITween(petUI.leftButtonXin_01);
        UISystem.Instance.ResetUITween(petUI.leftButtonXin_02);
    }
    public bool HaveAllPet()
    {
        // True once the owned pet count reaches the number of config entries. Example: 4 entries,
        // 3 owned gives false; 4 owned gives true. Many layout choices below branch on this.
        int petCount = PetModule.Instance.GetPetConfig().GetPetsListLength();
        if (PetModule.Instance.GetPetCount() >= petCount)
        {
            return true;
        }
        else 
          return false;
    }
    public override void Open()
    {
        // Shows the top bar with ClosePetUI as its close callback and ToRechargeShopEvent for the
        // recharge button.
        gFunction.ShowTopStatusUI(petUI.uiRoot.gameObject, EnterRechargeShop.Pet, ClosePetUI, ToRechargeShopEvent);
        // The slide-in runs as a coroutine on Boot.Instance and starts a frame later, after Open
        // has finished.
        Boot.Instance.StartCoroutine(PetAnim());
        GameDataManager.Instance.HandleHighScoreView(false);


        // Fetched again on every Open, so a character changed since Init is the one animated.
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        mecanimControl.Play("Run");
        // Sets the pet animator's pet_state parameter to 0.
        TeamManager.Instance.Pet.character.GetComponent<Animator>().SetInteger("pet_state", 0);
        GameDataManager.Instance.HandleHighScoreView(false);
        iTween.RotateTo(TeamManager.Instance.Character.character,new Vector3(0,0,0),0.3f);
        // The character turns to face forward and walks to CharacterBackPos over 2.5 s, clearing
        // space for the pet.
        iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterBackPos, 2.5f);
        

        isChecked = false;
        id_temp = TeamManager.Instance.Pet.id;
        // Adds each pet's level-1 row once, because petDataDict survives between Opens. When every
        // pet is owned, the row with id 20099 is skipped. A row added before that point stays,
        // since this loop never removes anything.
        foreach (KeyValuePair<int, Dictionary<int, PetData>> pair in petConfig.GetDic())
        {
            if (!petDataDict.ContainsKey(pair.Key))
            {
                if (!HaveAllPet())
                {
                    petDataDict.Add(pair.Key, pair.Value[1]);
                    petDataList.Add(pair.Value[1]);
                }
                else
                {
                    if (pair.Value[1].id != 20099)
                    {
                        petDataDict.Add(pair.Key, pair.Value[1]);
                        petDataList.Add(pair.Value[1]);
                    }
                }
            }
            // Runs once per config pair and copies each owned pet's level from PetModule onto its
            // entry. Entries for unowned pets keep whatever level they already hold.
            for (int j = 0; j < petDataList.Count; j++)
            {
                List<Pet> petList = PetModule.Instance.GetPetDataList();
                foreach (Pet p in petList)
                {
                    if (petDataList[j].id == p.id)
                    {
                        petDataList[j].level = p.level;
                        petDataDict[petDataList[j].id].level = p.level;
                        break;
                    }
                }
            }
        }

        pets = petDataList.ToArray();
        // The gift model is still alive and a pet is still missing, so the gift slot stays
        // centred. Each pet icon sits one step to its left (-630, -420, -210) and the gift sits at
        // (0,32) with full scale.
        if (petGift != null && !HaveAllPet()) {
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsListLength()-1);

            SetIconLocalPos(new Vector3(-630f, 0, 0), new Vector3(-420, 0, 0), new Vector3(-210, 0, 0), new Vector3(0, 32f, 0));
            SetIconLocalScale(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1f, 1f, 1f));
            SetIconHalo(false, false, false, true);
            index = PetModule.Instance.GetPetConfig().GetPetsListLength()-1;
        }
        else
        {
            // No pets owned yet: centre pet 20001 with the three other slots spaced 210 apart to
            // its right.
            if (PetModule.Instance.GetPetDataList().Count == 0)
            {
                UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001));
                SetIconLocalPos(new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, 0, 0), new Vector3(630, 0, 0));
                SetIconLocalScale(new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f));
                SetIconHalo(true, false, false, false);
                index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001);
            }
            // ResetPos centres the team's own pet when it is one of the three known ids, and sets
            // isChecked.
            ResetPos();
            // Team pet was not a known id, so fall back to centring 20001. When all pets are owned
            // the gift icon gets zero scale and disappears.
            if (!isChecked)
            {
                UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001));
                if (HaveAllPet())
                {
                    SetIconLocalPos(new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, 0, 0), Vector3.zero);
                    SetIconLocalScale(new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), Vector3.zero);
                    SetIconHalo(true, false, false, false);
                }
                else
                {
                    SetIconLocalPos(new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, 0, 0), new Vector3(630, 0, 0));
                    SetIconLocalScale(new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f));
                    SetIconHalo(true, false, false, false);
                }
                index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001);
            }
            // The pet walks in from PetIdlePos when the team pet is not owned, or when the shown
            // pet is equipped. It turns to 180, moves to PetOptionPos over 1 s, then turns to -90
            // after a 0.48 s delay. Otherwise it only moves to PetOptionPos.
            if (!PetModule.Instance.HasPet(id_temp) || PlayerModule.Instance.EquipPet(petTempData.id))
            {
                TeamManager.Instance.Pet.character.transform.position = GameDataManager.Instance.PetIdlePos;
                iTween.RotateTo(TeamManager.Instance.Pet.character, new Vector3(0, 180, 0), 0.1f);
                iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetOptionPos, 1f);
                Hashtable ht = new Hashtable();
                ht.Add("rotation", new Vector3(0, -90, 0));
                ht.Add("time", 0.2f);
                ht.Add("delay", 0.48f);
                iTween.RotateTo(TeamManager.Instance.Pet.character, ht);
            }
            else {
                iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetOptionPos, 1f);
            }
        }
        // With every pet owned, the list is rebuilt without 20099 and the slots are laid out
        // again.
        if(HaveAllPet()){
            GetPetGiftSuccess();
        }
    }
    /// <summary>
    /// Centres the slot of the team's current pet. The chosen icon goes to (0,32) at scale 1 and
    /// the others sit 210 apart at scale 0.7. Example: id 20002 puts coco at -210, ham centred,
    /// xiaolu at 210, and the gift at (420,-25), or at zero scale when all are owned. Other ids
    /// change nothing.
    /// </summary>
    private void ResetPos()
    {
        id_temp = TeamManager.Instance.Pet.id;
        if (id_temp == 20001)
         {
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001));
            index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001);
             if (HaveAllPet())
             {
                 SetIconLocalPos(new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, 0, 0), Vector3.zero);
                 SetIconLocalScale(new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), Vector3.zero);
                 SetIconHalo(true, false, false, false);
             }
             else
             {
                 SetIconLocalPos(new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, 0, 0), new Vector3(630, -25, 0));
                 SetIconLocalScale(new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f));
                 SetIconHalo(true, false, false, false);
             }
             
            isChecked = true;
        }
        else if(id_temp==20002){
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20002));
            index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20002);
            if (HaveAllPet())
             {
                 SetIconLocalPos(new Vector3(-210, 0, 0), new Vector3(0, 32f, 0), new Vector3(210, 0, 0), Vector3.zero);
                 SetIconLocalScale(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), Vector3.zero);
                 SetIconHalo(false, true, false, false);
             }
            else
             {
                 SetIconLocalPos(new Vector3(-210, 0, 0), new Vector3(0, 32f, 0), new Vector3(210, 0, 0), new Vector3(420, -25, 0));
                 SetIconLocalScale(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1f, 1f, 1f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f));
                 SetIconHalo(false, true, false, false);
             }
            isChecked = true;
        }
        else if(id_temp == 20003){
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20003));
            index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20003);
            if (HaveAllPet())
             {
                 SetIconLocalPos(new Vector3(-420, 0, 0), new Vector3(-210, 0, 0), new Vector3(0, 32f, 0), Vector3.zero);
                 SetIconLocalScale(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1f, 1f, 1), Vector3.zero);
                 SetIconHalo(false, false, true, false);
             }
             else
             {
                 SetIconLocalPos(new Vector3(-420, 0, 0), new Vector3(-210, 0, 0), new Vector3(0, 32f, 0), new Vector3(210, -25f, 0));
                 SetIconLocalScale(new Vector3(0.7f, 0.7f, 0.7f), new Vector3(0.7f, 0.7f, 0.7f), new Vector3(1f, 1f, 1), new Vector3(0.7f, 0.7f, 0.7f));
                 SetIconHalo(false, false, true, false);
             }
            isChecked = true;           
        }
    }
    /// <summary>
    /// The four arguments apply, in order, to the coco, ham, xiaolu and gift icons. Every layout
    /// call passes them in that order.
    /// </summary>
    private void SetIconLocalPos(Vector3 yellowPos,Vector3 redPos,Vector3 bluePos,Vector3 petGiftPos)
    {
        petUI.cocoPetIcon.transform.localPosition = yellowPos;
        petUI.hamPetIcon.transform.localPosition = redPos;
        petUI.xiaoluPetIcon.transform.localPosition = bluePos;
        petUI.petGiftIcon.transform.localPosition  = petGiftPos;
    }
    private void SetIconLocalScale(Vector3 yellowScale, Vector3 redScale, Vector3 blueScale, Vector3 petGiftScale)
    {
        petUI.cocoPetIcon.transform.localScale = yellowScale;
        petUI.hamPetIcon.transform.localScale = redScale;
        petUI.xiaoluPetIcon.transform.localScale = blueScale;
        petUI.petGiftIcon.transform.localScale = petGiftScale;
    }
    /// <summary>
    /// Toggles the selection highlight of coco, ham, xiaolu and gift, in that order. Exactly one is
    /// passed true at every call here.
    /// </summary>
    private void SetIconHalo(bool b1,bool b2,bool b3,bool b4)
    {
        petUI.cocoPetSelected.SetActive(b1);
        petUI.hamPetSelected.SetActive(b2);
        petUI.xiaoluPetSelected.SetActive(b3);
        petUI.petGiftSelected.SetActive(b4);
    }
    /// <summary>
    /// Refreshes the screen for pets[index]. The last config index means the gift slot: it swaps in
    /// the second info panel and returns early, leaving petData and petTempData as they were.
    /// Otherwise the left button is set up as buy, upgrade or max level, the call button shows the
    /// equip state, and the stats and skill text come from petTempData. Click handlers later read
    /// the label text and sprite names written here.
    /// </summary>
    private void UpdataPetInfo(int index)
    {

        // The gift icon stays visible only while some pet is unowned.
        if (HaveAllPet())
        {
            petUI.petGiftIcon.SetActive(false);
        }
        else
        {
            petUI.petGiftIcon.SetActive(true);
        }

        // Gift slot. Only the get button remains among the action buttons. The gift model is
        // created once under Formation at (0,0,-7), facing -90.
        if (index == PetModule.Instance.GetPetConfig().GetPetsListLength() - 1)
        {
            petUI.infoPanel.gameObject.SetActive(false);
            petUI.infoPanel2.gameObject.SetActive(true);
            petUI.getBtn.SetActive(true);
            if(GlobalConst.bDeclare_Key)
            {
                // Shows the "Buy_Declare" text with "@@" replaced by "20", and hides the tips
                // object.
                petUI.getBtnLabelValue.text = LanguageManager.Instance.XMLGetText("Buy_Declare").Replace("@@", "20");
                petUI.getBtnTipsObj.SetActive(false);
            }
            petUI.leftButton.SetActive(false);
            petUI.rightButton.SetActive(false);
            petUI.callButton.SetActive(false);
            petUI.buyButton.SetActive(false);
            if (petGift == null)
            {
                petGift = CommonFuns.InstantiateObject(Resources.Load("Characters/PetGift") as GameObject, Formation);
                petGift.transform.localPosition = new Vector3(0,0,-7f);
                petGift.transform.localEulerAngles = new Vector3(0, -90, 0);
            }
            return;
        }
        else
        {
            petUI.infoPanel.gameObject.SetActive(true);
            petUI.infoPanel2.gameObject.SetActive(false);
            petUI.getBtn.SetActive(false);
            petUI.leftButton.SetActive(true);
            petUI.rightButton.SetActive(true);
            petUI.callButton.SetActive(true);
            petUI.buyButton.SetActive(false);
            if (TeamManager.Instance.Pet != null)
            {

                // The team pet is scaled to 8 and reactivated. It may have been hidden while the
                // gift slot was showing.
                TeamManager.Instance.Pet.character.transform.localScale = new Vector3(8, 8, 8);
                TeamManager.Instance.Pet.character.gameObject.SetActive(true);
            }
            
            // Looked up by index in pets, so index must be within 0..pets.Length-1. petTempData is
            // the config row at the entry's current level.
            petData = pets[index];
            petTempData = petConfig.GetPetDataByLevel(petData.id, petData.level);
        }
        // The shown pet is not owned, so the left button becomes a purchase button. Its label text
        // depends on the id and selects the branch OnClickLeftButton takes.
        if (!PetModule.Instance.HasPet(petData.id))
        {
            petUI.leftButton.GetComponent<UISprite>().enabled = false;
            petUI.leftButton.GetComponent<UITexture>().enabled = true;
            petUI.leftButton.transform.FindChild("Xin_01").gameObject.SetActive(true);
            petUI.leftButton.transform.FindChild("Xin_02").gameObject.SetActive(true);
            
            
            petUI.leftBtnLabel.color = Color.white;
            petUI.leftBtnLabel.effectColor = new Color(4.0f / 255, 112.0f / 255, 129.0f / 255);
            petUI.leftBtnLabel.gameObject.SetActive(true);
            petUI.leftBtnLabel2.gameObject.SetActive(false);

            if (petData.id == 20001)
            {
                petUI.leftBtnLabelObj.SetActive(true);
                petUI.leftBtnIcon.SetActive(true);
                petUI.leftBtnUpgrade.SetActive(false);
                petUI.leftBtnIcon.transform.localPosition = new Vector3(-80, 0, 0);
                // The price comes from the level-1 row. upgradeCostType picks the gold or diamond
                // icon, and upgradeCost is the amount shown.
                if (PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, 1).upgradeCostType == PetCostType.gold)
                {
                    petUI.leftBtnIcon.GetComponent<UISprite>().spriteName = "icon_gold";
                }
                else
                {
                    petUI.leftBtnIcon.GetComponent<UISprite>().spriteName = "icon_diamond";
                }
                petUI.leftBtnIconLabel.text = PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, 1).upgradeCost.ToString();

                // The label is either the localized "Item_Buy" text or the literal "拥有".
                // OnClickLeftButton compares against these exact strings, so changing one side
                // requires changing the other.
                if (GlobalConst.bDeclare_Key)
                {
                    petUI.leftBtnLabel.text = LanguageManager.Instance.XMLGetText("Item_Buy");
                }
                else
                    petUI.leftBtnLabel.text = "拥有";
                petUI.leftBtnLabel.transform.localPosition = new Vector3(60,0,0);
                petUI.leftBtnLabel3.gameObject.SetActive(false);
                petUI.leftBtnDiamond.SetActive(false);
                petUI.leftBtnDiamondNum.SetActive(false);
            }         
            else if (petData.id == 20002)
            {
                petUI.leftBtnLabelObj.SetActive(true);
                petUI.leftBtnIcon.SetActive(false);
                // "VIP专属" is also matched by OnClickLeftButton, which sends id 20002 to the VIP
                // screen.
                petUI.leftBtnLabel.text = "VIP专属";
                petUI.leftBtnLabel.transform.localPosition = new Vector3(0, 0, 0);
                petUI.leftBtnLabel3.gameObject.SetActive(false);
                
                petUI.leftBtnDiamond.SetActive(false);
                petUI.leftBtnDiamondNum.SetActive(false);
            }
            else if(petData.id == 20003)
            {
                petUI.leftBtnIcon.SetActive(false);
                petUI.leftBtnLabelObj.SetActive(true);

                if (GlobalConst.bDeclare_Key)
                {
                    petUI.leftBtnLabel.text = LanguageManager.Instance.XMLGetText("Item_Buy");
                }
                else
                    petUI.leftBtnLabel.text = "拥有";

                // When PayKeyFlag is set, the label is centred with no price. Otherwise the label
                // moves 40 right and leftBtnLabel3 shows "¥12".
                if (GlobalConst.PayKeyFlag)
                {
                    petUI.leftBtnLabel.transform.localPosition = new Vector3(0, 0, 0);
                    petUI.leftBtnLabel3.gameObject.SetActive(false);
                }
                else
                {
                    petUI.leftBtnLabel.transform.localPosition = new Vector3(40, 0, 0);
                    petUI.leftBtnLabel3.text = "¥12";
                    petUI.leftBtnLabel3.gameObject.SetActive(true);
                }
            }
            // An unowned pet shows no level or tip icon. The buy button replaces the call button,
            // and the pulse tween moves to the left button.
            petUI.levelLabel.gameObject.SetActive(false);
            petUI.tipIcon1.SetActive(false);
            petUI.callButton.SetActive(false);
            petUI.buyButton.SetActive(true);
            petUI.leftButton.GetComponent<TweenScale>().enabled = true;
            petUI.rightButton.GetComponent<TweenScale>().enabled = false;
            petUI.leftButton.transform.localScale = Vector3.one;
        }
        else
        {
            // Owned and below the maximum level: the left button becomes an upgrade button. The
            // price shown is taken from the next level's row.
            if (petTempData.level != FindCharacterMaxLevel(petTempData.id))
            {
                petUI.leftBtnLabel.gameObject.SetActive(false);
                petUI.leftBtnLabel2.gameObject.SetActive(false);
                petUI.leftBtnLabel3.gameObject.SetActive(false);
                petUI.leftBtnDiamond.SetActive(false);
                petUI.leftBtnDiamondNum.SetActive(false);
                petUI.leftButton.GetComponent<UITexture>().enabled = true;
                petUI.leftButton.GetComponent<UISprite>().enabled = false;
                petUI.leftButton.GetComponent<UISprite>().MakePixelPerfect();
                petUI.leftBtnIcon.SetActive(true);
                petUI.leftBtnUpgrade.SetActive(true);
                petUI.leftBtnIcon.transform.localPosition = new Vector3(-50, -15, 0);

                // Reads level + 1, so the table must contain that row whenever the level is below
                // FindCharacterMaxLevel.
                if (PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, petData.level + 1).upgradeCostType == PetCostType.gold)
                {
                    petUI.leftBtnIcon.GetComponent<UISprite>().spriteName = "icon_gold";
                }
                else
                {
                    petUI.leftBtnIcon.GetComponent<UISprite>().spriteName = "icon_diamond";
                }

                petUI.leftBtnIconLabel.text = PetModule.Instance.petConfig.GetPetDataByLevel(petData.id, petData.level + 1).upgradeCost.ToString();
                // This exact text selects the upgrade branch in OnClickLeftButton.
                petUI.leftBtnLabel.text = "升级"; //升级
                petUI.leftButton.transform.localScale = Vector3.one;
                petUI.leftBtnLabel.transform.localPosition = new Vector3(0, 0, 0);
                petUI.levelLabel.gameObject.SetActive(true);
                petUI.tipIcon1.SetActive(true);
                petUI.leftButton.GetComponent<TweenScale>().enabled = true;
                petUI.rightButton.GetComponent<TweenScale>().enabled = false;
            }
            else
            {
                // Owned at maximum level. The greyed label matches no branch in OnClickLeftButton,
                // so clicking only plays a sound. The pulse tween moves to the right button.
                petUI.leftBtnLabel.gameObject.SetActive(true);
                petUI.leftBtnLabel2.gameObject.SetActive(false);
                petUI.leftBtnLabel3.gameObject.SetActive(false);
                petUI.leftBtnDiamond.SetActive(false);
                petUI.leftBtnDiamondNum.SetActive(false);
                petUI.leftBtnIcon.SetActive(false);
                petUI.leftButton.GetComponent<UISprite>().enabled = true;
                petUI.leftButton.GetComponent<UITexture>().enabled = false;

                petUI.leftButton.transform.Find("Xin_01").gameObject.SetActive(false);
                petUI.leftButton.transform.Find("Xin_02").gameObject.SetActive(false);
                petUI.leftBtnLabel.text = "已满级";
                petUI.leftBtnLabel.transform.localPosition = new Vector3(0, 0, 0);
                petUI.leftBtnLabel.color = new Color(106.0f / 255, 106.0f / 255, 106.0f / 255);
                petUI.leftBtnLabel.effectColor = Color.white;
                petUI.tipIcon1.SetActive(false);
                petUI.leftButton.GetComponent<TweenScale>().enabled = false;
                petUI.rightButton.GetComponent<TweenScale>().enabled = true;
            }

            // Owned pets show the call button. Its sprite name records the equip state, and
            // OnClickCallButton reads it back to decide whether to equip or rest.
            petUI.callButton.SetActive(true);
            petUI.buyButton.SetActive(false);
            if (PlayerModule.Instance.EquipPet(petTempData.id))
            {
                petUI.callButton.GetComponent<UISprite>().spriteName = "cm_btn_03";
                petUI.callButton.GetComponent<UIButton>().normalSprite = "cm_btn_03";
                petUI.callBtnLabel.text = LanguageManager.Instance.XMLGetText("Pet_Rest");
            }
            else
            {
                petUI.callButton.GetComponent<UISprite>().spriteName = "cm_btn_01";
                petUI.callButton.GetComponent<UIButton>().normalSprite = "cm_btn_01";
                petUI.callBtnLabel.text = LanguageManager.Instance.XMLGetText("Pet_Equip");
            }

            petUI.callButton.GetComponent<UISprite>().MakePixelPerfect();
            // Levels remaining. Example: a maximum of 10 and level 3 shows 7.
            petUI.leaveLevel.text = (FindCharacterMaxLevel(petData.id) - petData.level).ToString();

        }
        
        petUI.curPetNameLabel.text = petTempData.physicalName;
        petUI.levelLabel.text = "Lv." + petTempData.level;
        petUI.curMoneyAdditionLabel.text = "+" + petTempData.moneyAddition + "%";
        petUI.curScoreAdditionLabel.text = "+" + petTempData.scoreAddition + "%";
        // constSkillID is a comma-separated list. Each id found in the table overwrites jineng
        // with the "技能1:" line in the current language, so only the last match remains. A language
        // outside the five listed leaves jineng as it was. A part that is not a number makes
        // int.Parse throw.
        string[] constskillIDs = petTempData.constSkillID.Split(',');
        if (System.Int32.Parse(constskillIDs[0]) == 0)
        {
        }
        for (int i = 0; i < constskillIDs.Length; i++)
        {
            if (constSkillConfig.GetPetConstSkillDataDict().ContainsKey(int.Parse(constskillIDs[i])))
            {
                if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                {
                    jineng = "技能1:" + constSkillConfig.GetPetConstSkillDataDict()[int.Parse(constskillIDs[i])].name_chij;
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                {
                    jineng = "技能1:" + constSkillConfig.GetPetConstSkillDataDict()[int.Parse(constskillIDs[i])].name_chif;
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                {
                    jineng = "技能1:" + constSkillConfig.GetPetConstSkillDataDict()[int.Parse(constskillIDs[i])].name_eng;
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                {
                    jineng = "技能1:" + constSkillConfig.GetPetConstSkillDataDict()[int.Parse(constskillIDs[i])].name_jap;
                }
                else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                {
                    jineng = "技能1:" + constSkillConfig.GetPetConstSkillDataDict()[int.Parse(constskillIDs[i])].name_kor;
                }

            }
        }

        // AddSkillID is a comma-separated id list. Each split part is parsed and looked up on its
        // own, and a skill-2 line is appended for every part found in the add-skill table.
        string[] addskillIDs = petTempData.AddSkillID.Split(',');
        for (int i = 0; i < addskillIDs.Length; i++)
        {
            // Scans the whole add-skill table for each id. A match reads the row at
            // petTempData.level, so every listed skill needs a row for each pet level or the
            // indexer throws.
            foreach(KeyValuePair<int,Dictionary<int,PetAddSkillData>> pair in addSkillConfig.GetPetAddSkillDataDict())
            {
                if (pair.Key == int.Parse(addskillIDs[i]))
                {
                    if (LanguageManager.Instance.GetLanguage().Equals("CHIJ"))
                    {
                        jineng =jineng + '\n' + "技能2:" + pair.Value[petTempData.level].name_chij;
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("CHIF"))
                    {
                        jineng = jineng + '\n' + "技能2:" + pair.Value[petTempData.level].name_chif;
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("ENG"))
                    {
                        jineng = jineng + '\n' + "技能2:" + pair.Value[petTempData.level].name_eng;
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("JAP"))
                    {
                        jineng = jineng + '\n' + "技能2:" + pair.Value[petTempData.level].name_jap;
                    }
                    else if (LanguageManager.Instance.GetLanguage().Equals("KOR"))
                    {
                        jineng = jineng + '\n' + "技能2:" + pair.Value[petTempData.level].name_kor;
                    }
                }
            }
        }

        petUI.curPetSkillLabel.text = jineng;
        // Clearing here keeps the next refresh from appending to this pet's text.
        jineng = string.Empty;
    }

    /// <summary>
    /// Returns the highest level key in the pet's config table. Example: keys {1,2,3} give 3. An
    /// unknown id, or a table with only level 1, gives 1, the starting value.
    /// </summary>
    public int FindCharacterMaxLevel(int petId)
    {
        int _level = 1;
        PetConfig _petConfig = PetModule.Instance.GetPetConfig();
        Dictionary<int, Dictionary<int, PetData>> _petDic = _petConfig.GetDic();
        foreach (KeyValuePair<int, Dictionary<int, PetData>> pair in _petDic)
        {
            //避免已经添加到对话框里的宠物数据，数值和表格中的不一致。
            if (pair.Key == petId)
            {
                foreach (KeyValuePair<int, PetData> pair1 in pair.Value)
                {
                    if (pair1.Key > _level)
                    {
                        _level = pair1.Key;
                    }
                }
            }
        }
        return _level;
    }

    /// <summary>
    /// Plays a sound. For an owned shown pet it also calls ChoosePet with petTempData's id;
    /// otherwise it does nothing.
    /// </summary>
    private void OnClickPetConfirmButton(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (PetModule.Instance.HasPet(petTempData.id))
        {
            PetModule.Instance.ChoosePet(petTempData.id);
            Debug.Log("Checked");
        }
    }
    /// <summary>
    /// Shows tip1 for half a second. It is started on Boot.Instance by its callers.
    /// </summary>
    IEnumerator Tip1Show()
    {
        petUI.tip1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        petUI.tip1.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same as Tip1Show, for tip2.
    /// </summary>
    IEnumerator Tip2Show()
    {
        petUI.tip2.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        petUI.tip2.gameObject.SetActive(false);
    }
    /// <summary>
    /// An unowned pet is bought at the cost of its current-level row. An owned pet below maximum is
    /// upgraded at the cost of the next level's row. Each path checks the balance, deducts, updates
    /// PetModule, refreshes the screen and the currency display, shows a tip, and counts an
    /// achievement by id.
    /// </summary>
    private void OnClickUpgradeButton(GameObject go)
    {
        if (!PetModule.Instance.HasPet(petData.id))
        {
            PetData itemInfo = petConfig.GetPetDataByLevel(petData.id, petData.level);
            // upgradeCostType is converted to int and then cast to CurrencyType, so the two enums
            // must share numeric values for gold and diamond.
            if (IsCurrencyEnough((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost))
            {
                ReduceCurrency((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost);
                Debug.Log(Convert.ToInt32(itemInfo.upgradeCostType));
                PetModule.Instance.AddItem(petData.id, 1);
                UpdataPetInfo(petData.id);
                UISystem.Instance.topStatusUIMgr.UpdateCurrency();
                Boot.Instance.StartCoroutine(Tip1Show());
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
                if (itemInfo.id == 20001)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco, 1);
                }
                else if (itemInfo.id == 20002)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham, 1);
                }
                else if (itemInfo.id == 20003)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
                }
            }
        }
        else
        {
            if (FindCharacterMaxLevel(petData.id) - petData.level > 0)
            {
                int level = 0;
                PetData itemInfo = petConfig.GetPetDataByLevel(petData.id, petData.level + 1);
                if (IsCurrencyEnough((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost))
                {
                    ReduceCurrency((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost);
                    Debug.Log(Convert.ToInt32(itemInfo.upgradeCostType));
                    PetModule.Instance.UpgradePetById(petData.id);
                    // Increments the level on the shared list entry, then writes the same value
                    // through petDataDict so both agree.
                    foreach (PetData p in petDataList)
                    {
                        if (p.id == petData.id)
                        {
                            level = ++p.level;
                            break;
                        }
                    }
                    petDataDict[petData.id].level = level;
                    UpdataPetInfo(petData.id);
                    UISystem.Instance.topStatusUIMgr.UpdateCurrency();
                    Boot.Instance.StartCoroutine(Tip2Show());
                    AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_upgrade, false);
                    if (itemInfo.id == 20001)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco, 1);
                    }
                    else if (itemInfo.id == 20002)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham, 1);
                    }
                    else if (itemInfo.id == 20003)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取当前货币款项是否足够
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool IsCurrencyEnough(CurrencyType type, int num)
    {
        bool flag = false;
        switch (type)
        {
            case CurrencyType.Gold:
                if (PlayerModule.Instance.GetGold() >= num)
                {
                    flag = true;
                }
                break;
            case CurrencyType.Diamond:
                if (PlayerModule.Instance.GetDiamond() >= num)
                {
                    flag = true;
                }
                break;
        }
        return flag;
    }

    // 扣除货币
    private void ReduceCurrency(CurrencyType type, int num)
    {
        switch (type)
        {
            case CurrencyType.Gold:
                if (PlayerModule.Instance.GetGold() >= num)
                {
                    PlayerModule.Instance.HandleGold(-num, true);
                }
                break;
            case CurrencyType.Diamond:
                if (PlayerModule.Instance.GetDiamond() >= num)
                {
                    PlayerModule.Instance.HandleDiamond(-num, true);
                }
                break;
        }
    }

    /// <summary>
    /// Returns petTempData, which stays null until UpdataPetInfo has shown a pet.
    /// </summary>
    public PetData GetCurPetData()
    {
        if (petTempData != null)
        {
            return petTempData;
        }
        return null;
    }
    /// <summary>
    /// Completes a purchase made through the buy dialog. When the gift screen was entered from
    /// level selection, id 20003 is added and the gift-pet manager is told. Otherwise the pet shown
    /// here is added, the gift check runs, and the screen refreshes on 20003's UI slot. Both paths
    /// play the effect and count the xiaolu and total achievements.
    /// </summary>
    public void BuyXiaoLuSuccess()
    {
        if (UISystem.Instance.petGiftUIMgr.enterType == PetGiftUIMgr.EnterPetGiftType.SelectLevel)
        {

            PetModule.Instance.AddItem(20003, 1);
            PetModule.Instance.CheckedBuyPet(20003);
            UISystem.Instance.goodGiftPetUIMgr.BuySuccess();
        }
        else
        {
            PetModule.Instance.AddItem(petData.id, 1);
            if (HaveAllPet()) {
                GetPetGiftSuccess();
            }
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20003));
        }
        // The level-up effect is placed at a fixed offset under Boot/TeamManager rather than on
        // the pet.
        CommonFuns.CreateObject("EffectObjects/Eff_levelup", GameObject.Find("Boot/TeamManager").transform, new Vector3(-11f, 7.8f, -7));
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_totalnum, 1);
    }
    /// <summary>
    /// Dispatches on the left label's text as written by UpdataPetInfo. Purchase texts lead to buy,
    /// VIP or shortage handling. "升级" leads to an upgrade. Any other text only plays the sound.
    /// </summary>
    public void OnClickLeftButton(GameObject go)
    {       
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);

        if (petUI.leftBtnLabel.text.Equals("拥有") || petUI.leftBtnLabel.text.Equals(LanguageManager.Instance.XMLGetText("Item_Buy"))
                || petUI.leftBtnLabel.text.Equals(LanguageManager.Instance.XMLGetText("Item_Buy")) || petUI.leftBtnLabel.text.Equals("VIP专属"))
        {
            // Purchase uses the row at the pet's current level, which is level 1 for an unowned
            // entry.
            PetData itemInfo = petConfig.GetPetDataByLevel(petData.id, petData.level);
            //购买小炉子
            if (itemInfo.id == 20003)
            {
                string name = LanguageManager.Instance.XMLGetText("Item_Xiao_Lu");
                int diamond = 12;
                string str = LanguageManager.Instance.XMLGetText("Recharge_Buy_Tip");
                str = str.Replace("@@", diamond.ToString());
                str = str.Replace("XX", name);
                // Pet 20003 is not charged here. It opens a purchase dialog with a price of 12,
                // and success returns through BuyXiaoLuSuccess.
                gFunction.BuyItem(str, MsgBoxUIMgr.CallType.BuyXiaoLu,12, diamond);
            }
            else if (itemInfo.id == 20002)//购买哈姆 跳转vip界面。
            {
                // Pet 20002 closes this screen and opens the VIP screen, marked as entered from
                // the pet screen.
                UISystem.Instance.CloseUI("PetUI");
                UISystem.Instance.vipUIMgr.EnterVipType = EnterVip.Pet;
                UISystem.Instance.ShowUI(VipUI.UIName);
            }
            else if (IsCurrencyEnough((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost))
            {
                // Affordable purchase: deduct, add the pet, refresh its slot, then play the effect
                // on the object named by the team pet's logicName.
                ReduceCurrency((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost);
                PetModule.Instance.AddItem(petData.id, 1);
                UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(itemInfo.id));
                UISystem.Instance.topStatusUIMgr.UpdateCurrency();
                CommonFuns.CreateObject("EffectObjects/Eff_levelup", GameObject.Find(TeamManager.Instance.Pet.logicName).transform, Vector3.zero);
                AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
                if (itemInfo.id == 20001)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco, 1);
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_totalnum, 1);
                }
                else if (itemInfo.id == 20002)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham, 1);
                }
                else if (itemInfo.id == 20003)
                {
                    AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
                }
                // After the refresh the call button shows the equip state. If the pet is not
                // equipped, this click calls CheckedBuyPet, so a purchase also equips the new pet.
                OnClickCallButton(petUI.callButton);
            }
            else if ((int)itemInfo.upgradeCostType == 0)
            {
                if (((int)itemInfo.upgradeCost - PlayerModule.Instance.GetGold()) <= 10000)
                {
                    gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Gold, 5);
                    gFunction.CurrencyShortageTips(reData);
                }
                else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetGold() > 10000)
                {
                    gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Gold, 15);
                    gFunction.CurrencyShortageTips(reData);
                }

            }

            else if (itemInfo.upgradeCostType == PetCostType.diamond)
            {

                if (((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond()) <= 70)
                {
                    gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 6);
                    gFunction.CurrencyShortageTips(reData);
                }
                else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond() > 70
                    && ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond()) <= 140)
                {
                    gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 10);
                    gFunction.CurrencyShortageTips(reData);
                }
                else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond() > 140)
                {
                    gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 29);
                    gFunction.CurrencyShortageTips(reData);
                }
            }
            // Runs after every purchase-text click, whatever the outcome. Once the last pet is
            // owned, the list is rebuilt and the gift slot removed.
            if (HaveAllPet()) {
                GetPetGiftSuccess();
            }
        }
        else if (petUI.leftBtnLabel.text.Equals("升级"))
        {
            // Does nothing once the level reaches the table maximum, even if the label still reads
            // "升级".
            if (FindCharacterMaxLevel(petData.id) - petData.level > 0)
            {
                int level = 0;
                PetData itemInfo = petConfig.GetPetDataByLevel(petData.id, petData.level + 1);
                if (IsCurrencyEnough((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost))
                {
                    // The same deduct, upgrade and level sync as OnClickUpgradeButton. The refresh
                    // resolves the UI slot from the pet id, and shortfalls lead to the same
                    // recharge tiers as purchases.
                    ReduceCurrency((CurrencyType)Convert.ToInt32(itemInfo.upgradeCostType), itemInfo.upgradeCost);
                    PetModule.Instance.UpgradePetById(petData.id);
                    foreach (PetData p in petDataList)
                    {
                        if (p.id == petData.id)
                        {
                            level = ++p.level;
                            break;
                        }
                    }
                    petDataDict[petData.id].level = level;
                    UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(petData.id));
                    UISystem.Instance.topStatusUIMgr.UpdateCurrency();
                    Boot.Instance.StartCoroutine(Tip2Show());
                    CommonFuns.CreateObject("EffectObjects/Eff_levelup", GameObject.Find(TeamManager.Instance.Pet.logicName).transform, Vector3.zero);
                    AudioManager.Instance.PlaySound(AudioManager.AudioName.se_player_upgrade, false);
                    if (itemInfo.id == 20001)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_coco, 1);
                    }
                    else if(itemInfo.id == 20002)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_ham, 1);
                    }
                    else if(itemInfo.id == 20003)
                    {
                        AchievementModlue.GetInstance().IncrementAchievementCount(AchievementType.pet_xiaolu, 1);
                    }
                }
                else if ((int)itemInfo.upgradeCostType == 0)
                {
                    if (((int)itemInfo.upgradeCost - PlayerModule.Instance.GetGold()) <= 10000)
                    {
                        gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Gold, 5);
                        gFunction.CurrencyShortageTips(reData);
                    }
                    else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetGold() > 10000)
                    {
                        gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Gold, 15);
                        gFunction.CurrencyShortageTips(reData);
                    }

                }

                else if (itemInfo.upgradeCostType == PetCostType.diamond)
                {

                    if (((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond()) <= 70)
                    {
                        gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 6);
                        gFunction.CurrencyShortageTips(reData);
                    }
                    else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond() > 70
                        && ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond()) <= 140)
                    {
                        gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 10);
                        gFunction.CurrencyShortageTips(reData);
                    }
                    else if ((int)itemInfo.upgradeCost - PlayerModule.Instance.GetDiamond() > 140)
                    {
                        gClass.RechargeData reData = ShopModule.Instance.diamondConfig.GetRechargeData(CurrencyType.Diamond, 29);
                        gFunction.CurrencyShortageTips(reData);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Also dispatches on label text. "冒 险", including its space, opens the lottery marked as
    /// entered from pets. "一键满级" raises the shown pet to its maximum through PetModule, charges
    /// nothing here, and sets the local level from FindPetMaxLevel before refreshing.
    /// </summary>
    public void OnClickRightButton(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (petUI.rightBtnLabel.text.Equals("冒 险"))
        {
            UISystem.Instance.lotteryUIMgr.EnterLotteryType = EnterLottery.Pet;
            UISystem.Instance.ShowUI(LotteryUI.UIName);
        }
        else if (petUI.rightBtnLabel.text.Equals("一键满级"))
        {
            //一键升满
            PetModule.Instance.UpgradePetToMaxLevelById(petTempData.id);
            foreach (PetData p in petDataList)
            {
                if (p.id == petData.id)
                {
                    p.level = PetModule.Instance.petConfig.FindPetMaxLevel(petTempData.id);
                    break;
                }
            }
            petDataDict[petData.id].level = PetModule.Instance.petConfig.FindPetMaxLevel(petTempData.id);
            UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(petTempData.id));
        }
    }
    /// <summary>
    /// Rebuilds the whole screen by running Open again, and shows the top bar's recharge button.
    /// </summary>
    public void LotteryCloseEvent()
    {
        Open();
        UISystem.Instance.topStatusUIMgr.HideToRechargeButton(false);
    }
    /// <summary>
    /// The character turns and runs to CharacterIdlePos over 1 s, then faces -90 after 0.48 s. The
    /// pet goes back out when the shown pet is unowned or unequipped; otherwise it returns to
    /// PetIdlePos. After 0.35 s the buttons locked by ClosePetUI are released, PetUI closes and
    /// character select opens.
    /// </summary>
    IEnumerator CloseRunIn()
    {
        mecanimControl = TeamManager.Instance.Character.character.transform.GetComponent(typeof(MecanimControl)) as MecanimControl;
        mecanimControl.Play("Run");
        TeamManager.Instance.Character.character.transform.localEulerAngles = new Vector3(0, -180, 0);
        iTween.MoveTo(TeamManager.Instance.Character.character, GameDataManager.Instance.CharacterIdlePos, 1f);
        Hashtable ht = new Hashtable();
        ht.Add("rotation", new Vector3(0, -90, 0));
        ht.Add("time", 0.2f);
        ht.Add("delay", 0.48f);
        iTween.RotateTo(TeamManager.Instance.Character.character, ht);
        if (!PetModule.Instance.HasPet(petData.id) || !PlayerModule.Instance.EquipPet(petTempData.id))
        {
            iTween.RotateTo(TeamManager.Instance.Pet.character,Vector3.right,0.3f);
            iTween.MoveTo(TeamManager.Instance.Pet.character,GameDataManager.Instance.PetBackPos,2.5f);
            yield return new WaitForSeconds(0.35f);
            UISystem.Instance.topStatusUIMgr.SetClickButton(true);
            // Colliders are re-enabled before CloseUI so the next Open finds the buttons
            // clickable.
            petUI.callButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.leftSelectButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.rightSelectButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.leftButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.rightButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.getBtn.GetComponent<UIButton>().collider.enabled = true;
            UISystem.Instance.CloseUI("PetUI");
            UISystem.Instance.ShowUI(CharacterSelectUI.UIName);
            yield return new WaitForSeconds(0.4f);

        }
        else
        {
            iTween.RotateTo(TeamManager.Instance.Pet.character, Vector3.right, 0.1f);
            iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetIdlePos, 1f);
            Hashtable hs = new Hashtable();
            hs.Add("rotation", new Vector3(0, -90, 0));
            hs.Add("time", 0.2f);
            hs.Add("delay", 1.2f);
            iTween.RotateTo(TeamManager.Instance.Pet.character, hs);
            yield return new WaitForSeconds(0.35f);
            UISystem.Instance.topStatusUIMgr.SetClickButton(true);
            petUI.callButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.leftSelectButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.rightSelectButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.leftButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.rightButton.GetComponent<UIButton>().collider.enabled = true;
            petUI.getBtn.GetComponent<UIButton>().collider.enabled = true;
            UISystem.Instance.CloseUI("PetUI");
            UISystem.Instance.ShowUI(CharacterSelectUI.UIName);
        }
    }
    /// <summary>
    /// The pet walks out, and after 0.3 s index moves back one, wrapping from 0 to pets.Length-1.
    /// Example: 4 entries and index 0 give 3. Unless the new slot is the gift slot, the team pet is
    /// swapped and walks in. The tweens and locks set by the click are then released.
    /// </summary>
    IEnumerator OnClickLeftSelectButtonIE()
    {
        iTween.RotateTo(TeamManager.Instance.Pet.character, Vector3.right, 0.3f);
        iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetBackPos, 2.5f);
        yield return new WaitForSeconds(0.3f);
        if (index != 0)
        {
            UpdataPetInfo(--index);
        }
        else
        {
            UpdataPetInfo(pets.Length - 1);
            index = pets.Length - 1;
        }
        if(index!=PetModule.Instance.GetPetConfig().GetPetsListLength()-1){
            // ChangeTeamPet swaps in the new pet, which is placed at PetBackPos and walks to
            // PetOptionPos, turning to -90 after 0.48 s.
            TeamManager.Instance.ChangeTeamPet(Formation, petTempData.id);
            TeamManager.Instance.Pet.character.transform.position = GameDataManager.Instance.PetBackPos;
            iTween.RotateTo(TeamManager.Instance.Pet.character, new Vector3(0, 180, 0), 0.1f);
            iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetOptionPos, 1f);
            Hashtable ht = new Hashtable();
            ht.Add("rotation", new Vector3(0, -90, 0));
            ht.Add("time", 0.2f);
            ht.Add("delay", 0.48f);
            iTween.RotateTo(TeamManager.Instance.Pet.character, ht);
            yield return new WaitForSeconds(0.5f);
        }
        // The TweenPosition components enabled by the click handler are switched off here, once
        // both waits have passed.
        petUI.cocoPetIconPosition.enabled = false;
        petUI.hamPetIconPosition.enabled = false;
        petUI.xiaoluPetIconPosition.enabled = false;
        petUI.petGiftIconPosition.enabled = false;
        isChangePet = false;
        petUI.leftButton.GetComponent<UIButton>().collider.enabled = true;
        UISystem.Instance.topStatusUIMgr.SetClickButton(true);
        
    }
    /// <summary>
    /// Mirror of the left coroutine: index moves forward one, wrapping from pets.Length-1 to 0.
    /// Example: 4 entries and index 3 give 0.
    /// </summary>
    IEnumerator OnClickRightSelectButtonIE()
    {
        iTween.RotateTo(TeamManager.Instance.Pet.character, Vector3.right, 0.3f);
        iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetBackPos, 2.5f);
        yield return new WaitForSeconds(0.3f);
        if (index != pets.Length - 1)
        {
            UpdataPetInfo(++index);
        }
        else
        {
            UpdataPetInfo(0);
            index = 0;
        }
        if (index != PetModule.Instance.GetPetConfig().GetPetsListLength() - 1)
        {
            TeamManager.Instance.ChangeTeamPet(Formation, petTempData.id);
            TeamManager.Instance.Pet.character.transform.position = GameDataManager.Instance.PetBackPos;
            iTween.RotateTo(TeamManager.Instance.Pet.character, new Vector3(0, 180, 0), 0.1f);
            iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetOptionPos, 1f);
            Hashtable ht = new Hashtable();
            ht.Add("rotation", new Vector3(0, -90, 0));
            ht.Add("time", 0.2f);
            ht.Add("delay", 0.48f);
            iTween.RotateTo(TeamManager.Instance.Pet.character, ht);
            yield return new WaitForSeconds(0.5f);
        }
        petUI.cocoPetIconPosition.enabled = false;
        petUI.hamPetIconPosition.enabled = false;
        petUI.xiaoluPetIconPosition.enabled = false;
        petUI.petGiftIconPosition.enabled = false;
        isChangePet = false;
        petUI.leftButton.GetComponent<UIButton>().collider.enabled = true;
        UISystem.Instance.topStatusUIMgr.SetClickButton(true);
    }
    /// <summary>
    /// Reuses the icon's existing TweenPosition, restarted from the current position to the target,
    /// while iTween scales the icon over 0.5 s. The child "bg" is hidden during the move. On
    /// completion, OnPetIconMoveComplete receives a HaloShower holding bg and whether the target
    /// scale is Vector3.one, which marks the centred slot.
    /// </summary>
    void TweenToPosition(TweenPosition pos,Vector3 from,Vector3 to,GameObject go,Vector3 scale,float time)
    {
        GameObject bg = go.transform.Find("bg").gameObject;
        bg.SetActive(false);
        pos.from = from;
        pos.to = to;
        pos.ResetToBeginning();
        PetIconMoveCallBack.HaloShower south = null;
        if (scale == Vector3.one)
            south = new PetIconMoveCallBack.HaloShower(bg,true);
        else
        south = new PetIconMoveCallBack.HaloShower(bg,false);
        iTween.ScaleTo(go, iTween.Hash("scale", scale, "time", 0.5f, "oncomplete", "OnPetIconMoveComplete", "oncompletetarget", go,"oncompleteparams",south));
    }
	public void OnClickRightSelectButton(GameObject go)//向右点击箭头 宠物图片从右往左
	{
        // Plays the switch sound on every click. The rest is ignored while a previous switch is
        // still running.
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_change_player, false);
		if(!isChangePet){

            petUI.cocoPetIconPosition.enabled = true;
            petUI.hamPetIconPosition.enabled = true;
            petUI.xiaoluPetIconPosition.enabled = true;
            petUI.petGiftIconPosition.enabled = true;
            if (petGift != null) {
                GameObject.DestroyObject(petGift);
            }
			// Targets come from the current index, before the coroutine moves it forward. Example:
			// index 0 tweens ham to (0,32), the layout of index 1. With all pets owned, index 2
			// wraps back to coco centred and the gift icon is not moved. Other index values tween
			// nothing but still start the coroutine.
			switch (index) {
			case 0:
                if (!HaveAllPet())
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.hamPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
                else 
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.hamPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
				break;
			case 1:
                if (!HaveAllPet())
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.xiaoluPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
                else 
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.xiaoluPetIcon, Vector3.one, 1f);
                }
				break;
			case 2:
                if (!HaveAllPet())
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-630, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.petGiftIcon, Vector3.one, 1f);
                }
                else
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.cocoPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
				break;
			case 3:
                if (!HaveAllPet())
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.cocoPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(630, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
                else 
                {
                    TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.cocoPetIcon, Vector3.one, 1f);
                    TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                }
				break;
			default:
				break;
			}
			// Locks further switches, the left button and the top bar until
			// OnClickRightSelectButtonIE finishes.
			isChangePet = true;
			petUI.leftButton.GetComponent<UIButton>().collider.enabled = false;
			UISystem.Instance.topStatusUIMgr.SetClickButton(false);
			Boot.Instance.StartCoroutine(OnClickRightSelectButtonIE());
		}
	}
    /// <summary>
    /// Mirror of OnClickRightSelectButton. The targets describe the slot one step back. Example:
    /// index 0 centres the gift while a pet is unowned, or xiaolu when all are owned. Index 1
    /// centres coco.
    /// </summary>
    public void OnClickLeftSelectButton(GameObject go)//向左点击箭头  宠物图片从左往右
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_change_player, false);
        if (!isChangePet)
        {
            
            petUI.cocoPetIconPosition.enabled = true;
            petUI.hamPetIconPosition.enabled = true;
            petUI.xiaoluPetIconPosition.enabled = true;
            petUI.petGiftIconPosition.enabled = true;
            if (petGift != null)
            {
                GameObject.DestroyObject(petGift);
            }
            switch (index)
            {
                case 0:
                    if (!HaveAllPet())
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-630, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.petGiftIcon, Vector3.one, 1f);
                    }
                    else 
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.xiaoluPetIcon, Vector3.one, 1f);
                    }
                    break;
                case 1:
                    if (!HaveAllPet())
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.cocoPetIcon, Vector3.one, 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(630, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    }
                    else 
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.cocoPetIcon, Vector3.one, 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    }
                    break;
                case 2:
                    if (!HaveAllPet())
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.hamPetIcon, Vector3.one, 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(420, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    }
                    else 
                    {
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.hamPetIcon, Vector3.one, 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.xiaoluPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    }
                    break;
                case 3:
                    if(!HaveAllPet()){
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.xiaoluPetIcon, Vector3.one, 1f);
                        TweenToPosition(petUI.petGiftIconPosition, petUI.petGiftIcon.transform.localPosition, new Vector3(210, 0, 0), petUI.petGiftIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                    }else{
                        TweenToPosition(petUI.cocoPetIconPosition, petUI.cocoPetIcon.transform.localPosition, new Vector3(-420, 0, 0), petUI.cocoPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.hamPetIconPosition, petUI.hamPetIcon.transform.localPosition, new Vector3(-210, 0, 0), petUI.hamPetIcon, new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        TweenToPosition(petUI.xiaoluPetIconPosition, petUI.xiaoluPetIcon.transform.localPosition, new Vector3(0, 32, 0), petUI.xiaoluPetIcon, Vector3.one, 1f);
                    }
                    break;
                default:
                    break;
            }
            isChangePet = true;
            petUI.leftButton.GetComponent<UIButton>().collider.enabled = false;
            UISystem.Instance.topStatusUIMgr.SetClickButton(false);
            Boot.Instance.StartCoroutine(OnClickLeftSelectButtonIE());
        }
    }
    
    /// <summary>
    /// Does nothing for a missing or unowned pet. Otherwise it toggles the equip state using the
    /// sprite name UpdataPetInfo wrote: "cm_btn_03" unloads the pet and any other name calls
    /// CheckedBuyPet. The button's sprite, normal sprite and label then flip to match.
    /// </summary>
    public void OnClickCallButton(GameObject go)
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        if (petTempData == null)
            return;
        if (PetModule.Instance.HasPet(petTempData.id))
        {
            if (petUI.callButton.GetComponent<UISprite>().spriteName.Equals("cm_btn_03"))
            {
                PlayerModule.Instance.UnloadPet();
                petUI.callButton.GetComponent<UISprite>().spriteName = "cm_btn_01";
                petUI.callButton.GetComponent<UIButton>().normalSprite = "cm_btn_01";
                petUI.callBtnLabel.text = LanguageManager.Instance.XMLGetText("Pet_Equip");
            }
            else
            {
                PetModule.Instance.CheckedBuyPet(petTempData.id);
                petUI.callButton.GetComponent<UISprite>().spriteName = "cm_btn_03";
                petUI.callButton.GetComponent<UIButton>().normalSprite = "cm_btn_03";
                petUI.callBtnLabel.text = LanguageManager.Instance.XMLGetText("Pet_Rest");
            }
            petUI.callButton.GetComponent<UISprite>().MakePixelPerfect();
        }
    }
    /// <summary>
    /// Opens the gift screen, then marks it as entered from pets. The mark is set after ShowUI, so
    /// anything ShowUI does sees the previous enterType. BuyXiaoLuSuccess reads it later.
    /// </summary>
    public void OnClickGetButton(GameObject go) {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        UISystem.Instance.ShowUI("PetGiftUI");
        UISystem.Instance.petGiftUIMgr.enterType = PetGiftUIMgr.EnterPetGiftType.Pet;
    
    }
     /// <summary>
     /// Rebuilds petDataList from the config without id 20099, syncs owned levels, and re-centres
     /// the team's pet. If the gift slot was centred, 20001 is centred instead. When PetUI is
     /// active and the upgrade screen is not, the team pet is swapped in and the gift model is
     /// destroyed. petDataDict is not cleared, so it keeps any earlier rows.
     /// </summary>
     public void GetPetGiftSuccess(){
         if (petConfig == null)
             return;
         petDataList.Clear();
         foreach (KeyValuePair<int, Dictionary<int, PetData>> pair in petConfig.GetDic())
         {
             // Contains compares by reference, so each level-1 row object is added once.
             if (!petDataList.Contains(pair.Value[1]))
             {
                 if (pair.Value[1].id == 20099)
                     continue;
                 petDataList.Add(pair.Value[1]);
             }
             for (int j = 0; j < petDataList.Count; j++)
             {
                 List<Pet> petList = PetModule.Instance.GetPetDataList();
                 foreach (Pet p in petList)
                 {
                     if (petDataList[j].id == p.id)
                     {
                         petDataList[j].level = p.level;
                         break;
                     }
                 }
             }
         }
         pets = petDataList.ToArray();
         ResetPos();
         if(index==PetModule.Instance.GetPetConfig().GetPetsListLength()-1){
             id_temp = 20001;
             UpdataPetInfo(PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001));
             index = PetModule.Instance.GetPetConfig().GetPetsIndexInUI(20001);
         }else{
             UpdataPetInfo(index);
         }

         // GameObject.Find returns only active objects, so these tests pick whichever of the two
         // screens is currently shown. Nothing is moved when the upgrade screen is up.
         if ((bool)GameObject.Find("UISystem/Root/CharacterUpgradeUI") && UISystem.Instance.topStatusUIMgr.IsBackButtonAvailabel())
         {
         }
         else if ((bool)GameObject.Find("UISystem/Root/PetUI") && UISystem.Instance.topStatusUIMgr.IsBackButtonAvailabel())
         {
             TeamManager.Instance.ChangeTeamPet(Formation, petTempData.id);
             TeamManager.Instance.Pet.character.transform.position = GameDataManager.Instance.PetBackPos;
             iTween.RotateTo(TeamManager.Instance.Pet.character, new Vector3(0, 180, 0), 0.1f);
             iTween.MoveTo(TeamManager.Instance.Pet.character, GameDataManager.Instance.PetOptionPos, 1f);
             Hashtable ht = new Hashtable();
             ht.Add("rotation", new Vector3(0, -90, 0));
             ht.Add("time", 0.2f);
             ht.Add("delay", 0.48f);
             iTween.RotateTo(TeamManager.Instance.Pet.character, ht);
             if (petGift != null) {
                 GameObject.DestroyObject(petGift);
             }
         }
     }
    /// <summary>
    /// Waits a frame, moves the panels to their start positions, waits another frame, then tweens
    /// them in over 0.6 s.
    /// </summary>
    IEnumerator PetAnim()
    {
        yield return new WaitForEndOfFrame();
        ResetSpritesPos();
        yield return new WaitForEndOfFrame();
        OpenAnimPet(0.6f);
    }
    /// <summary>
    /// Start positions off the final layout: the panel 130 up, the bottom 130 down, and the arrows
    /// at ±360. OpenAnimPet tweens them to 0 and ±230.
    /// </summary>
    void ResetSpritesPos()
    {
        petUI.panel.transform.localPosition = new Vector3(0, 130, 0);
        petUI.leftSelectButton.transform.localPosition = new Vector3(-360, -15, 0);
        petUI.rightSelectButton.transform.localPosition = new Vector3(360, -15, 0);
        petUI.bottom.transform.localPosition = new Vector3(0, -130, 0);
    }
    void OpenAnimPet(float time)
    {
        // The top bar, panel, arrows and bottom all tween together with BounceIn easing over the
        // given time.
        TweenPosition platformPos = TweenPosition.Begin(UISystem.Instance.topStatusUIMgr.GetMainObject(), time, new Vector3(0f, 0f, 0f));
        platformPos.method = UITweener.Method.BounceIn;
        TweenPosition panelPos = TweenPosition.Begin(petUI.panel, time, new Vector3(0f, 0f, 0f));
        panelPos.method = UITweener.Method.BounceIn;
        TweenPosition leftPos = TweenPosition.Begin(petUI.leftSelectButton, time, new Vector3(-230, -15, 0));
        leftPos.method = UITweener.Method.BounceIn;
        TweenPosition rightPos = TweenPosition.Begin(petUI.rightSelectButton, time, new Vector3(230, -15, 0));
        rightPos.method = UITweener.Method.BounceIn;
        TweenPosition bottomPos = TweenPosition.Begin(petUI.bottom, time, new Vector3(0f, 0f, 0f));
        bottomPos.method = UITweener.Method.BounceIn;
    }
    /// <summary>
    /// Leaves for the recharge shop by closing this screen first.
    /// </summary>
    private void ToRechargeShopEvent()
    {
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        UISystem.Instance.CloseUI(PetUI.UIName);
        UISystem.Instance.ShowUI(RechargeShopUI.UIName);
    }
    /// <summary>
    /// Destroys the gift model, starts CloseRunIn, and disables the top bar and every action button
    /// so nothing is clicked during the walk-out. CloseRunIn enables them again. The saved id is
    /// petTempData's, which still holds the last pet shown even when the gift slot is centred.
    /// </summary>
    public void ClosePetUI()
    {
        if (petGift != null) {
            GameObject.DestroyObject(petGift);
        }
        AudioManager.Instance.PlaySound(AudioManager.AudioName.se_button, false);
        Boot.Instance.StartCoroutine(CloseRunIn());
        UISystem.Instance.topStatusUIMgr.SetClickButton(false);
        petUI.callButton.GetComponent<UIButton>().collider.enabled = false;
        petUI.leftSelectButton.GetComponent<UIButton>().collider.enabled = false;
        petUI.rightSelectButton.GetComponent<UIButton>().collider.enabled = false;
        petUI.leftButton.GetComponent<UIButton>().collider.enabled = false;
        petUI.rightButton.GetComponent<UIButton>().collider.enabled = false;
        petUI.getBtn.GetComponent<UIButton>().collider.enabled = false;
        
        // Requires a pet to have been shown; petTempData is dereferenced without a null check.
        PlayerPrefs.SetInt("CurrentPetID", petTempData.id);
        PlayerPrefs.Save();
    }
}

/*
 * Picks one lucky blessing at random by weighted probability from LuckyBlessingConfig and applies
 * it. Gold and score bonuses go to MoneyAndScoreControll, while rebirth and life items add up in
 * counters held here. The last chosen blessing is kept so its localized description can be shown.
 * Init must run before RandomBlessing, which reads the config it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class LuckyBlessingModule {

    public LuckyBlessingModule() {

    }

    private static LuckyBlessingModule instance = null;

    public static LuckyBlessingModule GetInstance() {
        if(instance == null) {
            instance = new LuckyBlessingModule();
        }

        return instance;
    }

    public void Init() {
        luckyBlessingConfig = new LuckyBlessingConfig();
    }

    public void RandomBlessing() {
        int index = Choose(luckyBlessingConfig.LuckyBlessingList);
        bless = luckyBlessingConfig.LuckyBlessingList[index];

        HandleBless(bless);
    }

    //[-100-----(20) A--- -30---B(50)------100]
    private int Choose(List<LuckyBlessing> list){

        float f = Random.value * 100;

        for(int i = 0; i < list.Count; i++){
            if(f < list[i].probability)
                return i;
            else
                f = f - list[i].probability;
        }

        return list.Count - 1;
    }

    private void HandleBless(LuckyBlessing blessing) {

        switch(blessing.type) {
            case LuckyBlessingType.IncreaseGold:
                MoneyAndScoreControll.GetInstance().SetAdditionGoldByLucky(blessing.parameter);
                break;
            case LuckyBlessingType.IncreaseScore:
                MoneyAndScoreControll.GetInstance().SetAdditionSocreByLucky(blessing.parameter);
                break;
            case LuckyBlessingType.Rebirth:
                // These counters add up across blessings until they are reset through the
                // properties.
                rebirthItemCount += blessing.parameter;
                break;
            case LuckyBlessingType.Life:
                lifeItemCount += blessing.parameter;
                break;
        }
    }

    public string GetBlessDescription(LanguageManager.LanguageType type) {
        if(bless == null) {
            return null;
        }

        switch(type) {
            case LanguageManager.LanguageType.CHIJ: {
                return bless.description_chij;
            }
            case LanguageManager.LanguageType.CHIF:  {
                return bless.description_chif;
            }
                
            case LanguageManager.LanguageType.ENG:  {
                return bless.description_eng;
            }
                
            case LanguageManager.LanguageType.JAP:  {
                return bless.description_jap;
            }
                
            case LanguageManager.LanguageType.KOR:  {
                return bless.description_kor;
            }              
        }

        return null;
    }

    public int RebirthItemCount {
        get {
            return rebirthItemCount;
        }
        set {
            rebirthItemCount = value;
        }
    }

    public int LifeItemCount {
        get {
            return lifeItemCount;
        }
        set {
            lifeItemCount = value;
        }
    }

    private LuckyBlessing bless;

    private LuckyBlessingConfig luckyBlessingConfig;

    private int rebirthItemCount;   //本次游戏过程赚的复活币
    private int lifeItemCount;      //本次游戏过程赚的生命币
}

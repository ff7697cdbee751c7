using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Grants rewards and names them. A reward (RewardInfo) is a type and an amount; the type is a
/// currency ("Gold", "Diamond"), an item (an ActiveItemType name such as "Magnet", or its id), a
/// fragment ("MagnetFragment", "BaixiaofeiFragment", ... or its id) or a pet ("CocoPet",
/// "HamuPet", "XiaoluPet", or its id), the same names gFunction maps to icons. Names are matched
/// without regard to case, as the server sends them in lower case.
/// </summary>
public static class RewardTools
{
    /// <summary>
    /// Tile positions for showing 1 to 6 rewards: rewardPos[n - 1] holds n positions, one row of up
    /// to three, a second row below for more.
    /// </summary>
    public static readonly Vector3[][] rewardPos = new Vector3[][]
    {
        new Vector3[] { new Vector3(0f, 0f, 0f) },
        new Vector3[] { new Vector3(-70f, 0f, 0f), new Vector3(70f, 0f, 0f) },
        new Vector3[] { new Vector3(-140f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(140f, 0f, 0f) },
        new Vector3[] { new Vector3(-70f, 70f, 0f), new Vector3(70f, 70f, 0f),
                        new Vector3(-70f, -70f, 0f), new Vector3(70f, -70f, 0f) },
        new Vector3[] { new Vector3(-140f, 70f, 0f), new Vector3(0f, 70f, 0f), new Vector3(140f, 70f, 0f),
                        new Vector3(-70f, -70f, 0f), new Vector3(70f, -70f, 0f) },
        new Vector3[] { new Vector3(-140f, 70f, 0f), new Vector3(0f, 70f, 0f), new Vector3(140f, 70f, 0f),
                        new Vector3(-140f, -70f, 0f), new Vector3(0f, -70f, 0f), new Vector3(140f, -70f, 0f) },
    };

    private static readonly string[] petNames = { "CocoPet", "HamuPet", "XiaoluPet" };
    private static readonly int[] petIds = { 20001, 20002, 20003 };

    // Fragment names and their ids, as paired in gFunction.GetIconSpriteName.
    private static readonly string[] fragmentNames = {
        "MagnetFragment", "SpinachFragment", "SpinageFragment", "ProtectiveCapFragment", "ShieldFragment",
        "AircraftFragment", "PlaneFragment", "BaixiaofeiFragment", "SunxiaohouFragment", "KaiweinaiFragment" };
    private static readonly int[] fragmentIds = { 1011, 1012, 1012, 1013, 1013, 1014, 1014, 1100, 1103, 1106 };

    public static void AddRewardInfo(Dictionary<string, RewardInfo> rewards)
    {
        foreach (RewardInfo reward in rewards.Values)
        {
            AddSingleRewardInfo(reward);
        }
    }

    public static void AddRewardInfo(List<RewardInfo> rewards)
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            AddSingleRewardInfo(rewards[i]);
        }
    }

    /// <summary>
    /// Gives the player one reward.
    /// </summary>
    public static void AddSingleRewardInfo(RewardInfo reward)
    {
        if (IsType(reward.type, CurrencyType.Gold.ToString()))
        {
            PlayerModule.Instance.HandleGold(reward.num, true);
            return;
        }
        if (IsType(reward.type, CurrencyType.Diamond.ToString()))
        {
            PlayerModule.Instance.HandleDiamond(reward.num, true);
            return;
        }
        ActiveItemType itemType;
        if (TryGetItemType(reward.type, out itemType))
        {
            ActiveItemModule.Instance.AddActiveItem(itemType, reward.num);
            return;
        }
        int fragmentId = GetFragmentId(reward.type);
        if (fragmentId != -1)
        {
            FragmentModule.GetInstance().AddFragment(fragmentId, reward.num);
            return;
        }
        int petId = GetPetId(reward.type);
        if (petId != -1)
        {
            // Does nothing for a pet already owned.
            PetModule.Instance.AddItem(petId, 1);
            return;
        }
        Debug.LogWarning("Unknown reward type: " + reward.type);
    }

    /// <summary>
    /// The name of a reward type in the current language.
    /// </summary>
    public static string GetSingleRewardName(string type)
    {
        LanguageManager lang = LanguageManager.Instance;
        if (IsType(type, CurrencyType.Gold.ToString()))
        {
            return lang.XMLGetText("Currency_Gold");
        }
        if (IsType(type, CurrencyType.Diamond.ToString()))
        {
            return lang.XMLGetText("Currency_Diamond");
        }
        if (IsType(type, CurrencyType.Fragment.ToString()))
        {
            return lang.XMLGetText("Currency_Fragment");
        }
        string language = lang.GetLanguage();
        ActiveItemType itemType;
        if (TryGetItemType(type, out itemType))
        {
            ActiveItem item = ActiveItemModule.Instance.GetActiveItem(itemType);
            if (language.Equals("CHIF"))
                return item.name_chif;
            else if (language.Equals("ENG"))
                return item.name_eng;
            else if (language.Equals("JAP"))
                return item.name_jap;
            else if (language.Equals("KOR"))
                return item.name_kor;
            return item.name_chij;
        }
        int fragmentId = GetFragmentId(type);
        if (fragmentId != -1)
        {
            Fragment fragment = FragmentModule.GetInstance().fragmentConfig.GetFragment(fragmentId);
            if (fragment != null)
            {
                if (language.Equals("CHIF"))
                    return fragment.name_chif;
                else if (language.Equals("ENG"))
                    return fragment.name_eng;
                else if (language.Equals("JAP"))
                    return fragment.name_jap;
                else if (language.Equals("KOR"))
                    return fragment.name_kor;
                return fragment.name_chij;
            }
        }
        int petId = GetPetId(type);
        if (petId != -1)
        {
            return PetModule.Instance.petConfig.GetPetDataByLevel(petId, 1).physicalName;
        }
        return type;
    }

    private static bool IsType(string type, string name)
    {
        return string.Equals(type, name, StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryGetItemType(string type, out ActiveItemType itemType)
    {
        foreach (ActiveItemType value in Enum.GetValues(typeof(ActiveItemType)))
        {
            if (value != ActiveItemType.None && (IsType(type, value.ToString()) || type == ((int)value).ToString()))
            {
                itemType = value;
                return true;
            }
        }
        itemType = ActiveItemType.None;
        return false;
    }

    private static int GetFragmentId(string type)
    {
        for (int i = 0; i < fragmentNames.Length; i++)
        {
            if (IsType(type, fragmentNames[i]) || type == fragmentIds[i].ToString())
            {
                return fragmentIds[i];
            }
        }
        return -1;
    }

    private static int GetPetId(string type)
    {
        for (int i = 0; i < petNames.Length; i++)
        {
            if (IsType(type, petNames[i]) || type == petIds[i].ToString())
            {
                return petIds[i];
            }
        }
        return -1;
    }
}

using UnityEngine;

/// <summary>
/// Gold and score a run earns on top of its coins and distance: score from kicked NPCs, gold
/// from gift boxes, and the lucky blessing's percentages. ModeSelector resets it when a run
/// starts.
/// </summary>
public class MoneyAndScoreControll
{
    private static MoneyAndScoreControll instance = null;
    public static MoneyAndScoreControll GetInstance()
    {
        if (instance == null)
        {
            instance = new MoneyAndScoreControll();
        }
        return instance;
    }

    private int npcScore;
    private int luckyGoldPercent;
    private int luckyScorePercent;

    public void Reset()
    {
        npcScore = 0;
        luckyGoldPercent = 0;
        luckyScorePercent = 0;
    }

    public void AdditionScoreByNpc(int score)
    {
        npcScore += score;
    }

    /// <summary>
    /// Gift-box gold goes to the purse at once.
    /// </summary>
    public void AdditionGoldByGiftBox(int gold)
    {
        PlayerModule.Instance.HandleGold(gold, true);
    }

    /// <summary>
    /// Percentage the lucky blessing adds to the run's gold.
    /// </summary>
    public void SetAdditionGoldByLucky(int percent)
    {
        luckyGoldPercent = percent;
    }

    /// <summary>
    /// Percentage the lucky blessing adds to the run's score.
    /// </summary>
    public void SetAdditionSocreByLucky(int percent)
    {
        luckyScorePercent = percent;
    }

    /// <summary>
    /// The NPC score raised by the lucky score percentage; for example 300 with 20% gives 360.
    /// </summary>
    public int GetScoreAddition()
    {
        return npcScore + npcScore * luckyScorePercent / 100;
    }

    /// <summary>
    /// Extra gold the lucky blessing gives on the run's gold; for example 200 with 10% gives 20.
    /// </summary>
    public int GetGoldAddition(int gold)
    {
        return gold * luckyGoldPercent / 100;
    }
}

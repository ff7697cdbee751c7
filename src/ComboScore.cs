/*
 * Floating score popup with an optional combo count. SetValue adds the score to the total at once
 * through MoneyAndScoreControll, shows the combo only when it is above 1, and restarts a 1.35
 * second countdown. The first Update starts Move. Move waits for that countdown, hides the combo,
 * flies the score toward the score background while shrinking it, and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ComboScore : MonoBehaviour
{

    private bool bIsMove, bInit;                  // 判断tween动画是否已经播过、是否被初始化过、
    private int scoreValue = 0;                     // 得分
    private GameObject score;
    private UILabel scoreValueLabel;
    private GameObject combo;
    private UILabel comboValueLabel;
    private Vector3 v3AnimStartPos;
    private float fChangeFlagTime = 1.35f;

    // Use this for initialization
    void Start()
    {
        bIsMove = false;
        v3AnimStartPos = UISystem.Instance.gameUIMgr.GetScoreBg().transform.localPosition;
        v3AnimStartPos.z = 0f;
        // SetValue may already have run Init if it was called before Start, so the flag avoids
        // repeating the lookups.
        if (!bInit)
        {
            Init();
        }
    }

    private void Init()
    {
        combo = gameObject.transform.Find("Combo").gameObject;
        comboValueLabel = combo.transform.Find("Value").GetComponent<UILabel>();
        score = gameObject.transform.Find("Score").gameObject;
        scoreValueLabel = score.transform.Find("Value").GetComponent<UILabel>();
        bInit = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (!bIsMove)
        {
            StartCoroutine(Move());
            bIsMove = true;
        }
        fChangeFlagTime -= Time.deltaTime;
    }

    private void NpcScoreMove()
    {
        TweenPosition tp = TweenPosition.Begin(score.gameObject,
                                                 0.4f,
                                                 v3AnimStartPos);
        tp.method = UITweener.Method.EaseInOut;
        iTween.ScaleTo(score, iTween.Hash("time", 0.4f, "scale", new Vector3(0.3f, 0.3f, 0.3f)));
    }

    private void AddScore()
    {
        MoneyAndScoreControll.GetInstance().AdditionScoreByNpc(scoreValue);
    }

    IEnumerator Move()
    {
        yield return new WaitForSeconds(1.0f);
        // With no further SetValue calls, this loop ends about 1.3 seconds after the first Update,
        // and the object is gone about 0.65 seconds later. Each SetValue call pushes this back by
        // resetting the countdown.
        while (fChangeFlagTime > 0.05f)
        {
            yield return new WaitForEndOfFrame();
        }
        combo.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        NpcScoreMove();
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }

    public void SetValue(int comboValue, int scoreValue)
    {
        if (!bInit)
        {
            Init();
        }
        fChangeFlagTime = 1.35f;
        this.scoreValue = scoreValue;
        scoreValueLabel.text = scoreValue.ToString();
        // Every call adds its own score value again. Calling twice with 50 adds 100 in total,
        // while the label shows 50.
        AddScore();
        iTween.PunchScale(scoreValueLabel.gameObject,
                          new Vector3(1.2f, 1.2f, 1.2f),
                          0.5f);
        if (comboValue > 1)
        {
            combo.SetActive(true);
            comboValueLabel.text = comboValue.ToString();
            iTween.PunchScale(comboValueLabel.gameObject,
                              new Vector3(1.2f, 1.2f, 1.2f),
                              0.5f);
        }
        else
        {
            combo.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// A floating "+amount" popup (UI/Item/RewardValue) shown when gold is gained during a run; its
/// label is the "Value" child.
/// </summary>
public class RewardValue : MonoBehaviour
{
    private UILabel valueLabel;

    public void SetValue(string value)
    {
        if (valueLabel == null)
            valueLabel = transform.FindChild("Value").GetComponent<UILabel>();
        valueLabel.text = "+" + value;
    }
}

using System;
using System.Globalization;

/// <summary>
/// A character's attached skill, read from the "id:amount:parameter" text of SkillStat in
/// CharacterConfig.xml. For the item skills the amount is the percentage added to the item's
/// time; Revive gives extra revives; Fly jumps into flight for amount seconds every parameter
/// meters.
/// </summary>
public class AttachStat
{
    public enum Identifier
    {
        Magnetism = 1,
        Ghost,
        shield,
        Revive,
        Fly
    }

    public Identifier id;
    public float amount;
    public float parameter;

    /// <summary>
    /// The id may be given by name or by number; an empty parameter reads as 0.
    /// </summary>
    public static AttachStat CreateStat(string id, string amount, string parameter)
    {
        AttachStat stat = new AttachStat();
        stat.id = (Identifier)Enum.Parse(typeof(Identifier), id.Trim(), true);
        stat.amount = float.Parse(amount.Trim(), CultureInfo.InvariantCulture);
        stat.parameter = parameter.Trim().Length == 0 ? 0f : float.Parse(parameter.Trim(), CultureInfo.InvariantCulture);
        return stat;
    }
}

/// <summary>
/// Lists pet constant skill kinds numbered 101 to 105, from xitieshi through flyStart.
/// </summary>
public enum PetConstSkillType
{
	xitieshi = 101,
	protectCap,
	addOneLife,
	addTwoLife,
	flyStart
}

/// <summary>
/// Lists pet skill addition kinds numbered 201 to 204, with CapTimeAddition first, so a zero
/// default matches no member.
/// </summary>
public enum PetAddSkillDataType
{
	CapTimeAddition = 201,
	FragmentAddition,
	MagnetTimeAddition,
	SpinachTimeAddition
}

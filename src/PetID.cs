/// <summary>
/// Lists pet identifiers from Jeep at 20001 to JeepDive at 20006, so the value zero has no member.
/// </summary>
public enum PetID
{
	Jeep = 20001,
	JeepFire,
	JeepIce,
	BeeDai,
	BeeMeng,
	JeepDive
}

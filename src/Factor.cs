/// <summary>
/// None is -1, so the eight named factors take the values 0 to 7.
/// </summary>
public enum Factor
{
    None = -1,
    FamilyAndCommunitySupport,
    AttitudesAndBeliefs,
    ProviderCompetencies,
    Accessibility,
    Gender,
    Knowledge,
    FacilityExperience,
    Norms
}

/// <summary>
/// None is -1, so the eight supports take the values 0 to 7, with Manager as 7.
/// </summary>
public enum Support
{
    None = -1,
    Providers, // 0
    LocalChemists, // 1
    Elders, // 2
    MotherInLaw, // 3
    Healers, // 4
    FemaleFarmer, // 5
    OlderSister, // 6
    Manager
}

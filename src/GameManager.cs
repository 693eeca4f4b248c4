using UnityEngine;

/// <summary>
/// Holds the story's section and what the player has found. Sections advance in the enum's order.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameSection gameSection = GameSection.Welcome;

    public Meters meters;

    [SerializeField] private DialogueSystem ds;

    // found factors and supporting actors, indexed by the enums' values
    public bool[] factorsFound = new bool[(int)Factor.Norms + 1];
    public bool[] supportsFound = new bool[(int)Support.Manager + 1];

    private void Awake()
    {
        instance = this;
    }

    public GameSection GetSection()
    {
        return gameSection;
    }

    public void NextSection()
    {
        gameSection++;

        // FindFactors counts from the start of the game, so the supporting actors start from 0.
        if (gameSection == GameSection.FindSupportingActors)
        {
            ds.ResetNPCCount();
        }
    }

    public void FactorFound(Factor factor)
    {
        factorsFound[(int)factor] = true;
    }

    public void SupportFound(Support support)
    {
        supportsFound[(int)support] = true;
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour
{
    [SerializeField] private Player player;

    [SerializeField] private GameObject dialogueWindow;
    public GameObject continueDialogueButton;
    [SerializeField] private TextMeshProUGUI dialogueText;
    [SerializeField] private TextMeshProUGUI nameText;
    [SerializeField] private Image portrait;

    [SerializeField] private Journal journal;

    [SerializeField] private AnimationTriggers animationTriggers;

    [Space]
    [SerializeField] private Color guideWindow;
    [SerializeField] private Color playerWindow;
    [SerializeField] private Color adamaWindow;
    [SerializeField] private Color villagerWindow;

    [Space]
    [SerializeField] private GameObject arrow;

    /// <summary>
    /// Receives the "Next" trigger both for journal lines and for factor or support notices.
    /// </summary>
    [SerializeField] private Animator factorFoundIcon;

    [SerializeField] private MousePointerChange pointerChange;

    // find factors and support actors
    private bool factorFound = false;
    /// <summary>
    /// Set at opening when the NPC has a factor or support. It makes the next ContinueDialogue show
    /// the notice instead of advancing, and it is cleared once that notice finishes.
    /// </summary>
    private bool supportFound = false;

    /// <summary>
    /// False only while a notice coroutine waits; this blocks ContinueDialogue and hides the arrow.
    /// </summary>
    public bool continueDialogue = true;

    // dialogue open check
    private bool dialogueOpen = false;

    private NPC speakingNPC;

    // dialogues
    private int scrollCount = 0;
    /// <summary>
    /// Assigned from the NPC's own lists, not copied. currOrder holds, for each line, an index into
    /// the NPC's names and portraits.
    /// </summary>
    private List<string> currDialogue;
    private List<int> currOrder;

    /// <summary>
    /// Counts NPCs closed for the first time; CloseDialogue compares it with each section's
    /// threshold.
    /// </summary>
    private int npcCount = 0;

    // npc count for different sections
    private bool firstTime = false;

    private void Start()
    {
    }

    private void Update()
    {
        // Re-applied every frame, so the arrow vanishes during the 1.5-second notice pause.
        arrow.SetActive(continueDialogue);
    }

    // npc the player is talking to
    public void OpenDialogue(NPC npc)
    {
        speakingNPC = npc;

        // A talk-once NPC that was already talked to opens nothing, though speakingNPC has already
        // been set.
        if(npc.talkOnce && npc.talkedTo)
        {
            return;
        }

        if(!factorFound && npc.factor != Factor.None)
        {
            factorFound = true;
        }

        if (!supportFound && npc.support != Support.None)
        {
            supportFound = true;
        }

        // change the dialogue if npc has been talked to before
        if (npc.talkedTo)
        {
            currDialogue = npc.postDialogue;
            currOrder = npc.postOrder;
        }
        else
        {
            currDialogue = npc.dialogue;
            currOrder = npc.order;
        }

        // open dialogue if currDialogue has dialogues
        if(currDialogue.Count > 0)
        {
            // Reached only when the chosen list has lines; an empty list leaves the window closed
            // and the player's interacting state unchanged.
            player.SetInteracting(true);
            continueDialogue = true;
            continueDialogueButton.SetActive(true);
            ChangeWindow(npc, 0);
            dialogueWindow.SetActive(true);

            // The trigger lists are indexed by line position, so they need at least as many
            // entries as currDialogue.
            if (npc.isJournalTrigger[0])
            {
                factorFoundIcon.SetTrigger("Next");
                journal.WriteEntry();
            }

            if (speakingNPC.isAnimationTrigger[0])
            {
                animationTriggers.TriggerAnimation();
                pointerChange.CursorExit();
            }

            dialogueText.text = currDialogue[0];
            // currOrder[0] selects the speaker; for example, a value of 1 shows names[1] and
            // portraits[1].
            nameText.text = npc.names[currOrder[0]];
            portrait.sprite = npc.portraits[currOrder[0]];

            scrollCount = 0;

            // dialogueOpen turns true only after 0.1 seconds, so ContinueDialogue calls made
            // sooner are ignored.
            StartCoroutine(StartScrolling());
        }
    }

    private void ChangeWindow(NPC npc, int index)
    {
        Image window = dialogueWindow.GetComponent<Image>();
        // NPC types not listed here keep whatever tint the window last had.
        switch (npc.npcTypes[index])
        {
            case NPC.NPCType.Guide:
                window.color = guideWindow;
                break;
            case NPC.NPCType.Player:
                window.color = playerWindow;
                break;
            case NPC.NPCType.Adama:
                window.color = adamaWindow;
                break;
            case NPC.NPCType.Villager:
                window.color = villagerWindow;
                break;
        }
    }

    public IEnumerator StartScrolling()
    {
        yield return new WaitForSeconds(0.1f);
        dialogueOpen = true;
    }

    public void ContinueDialogue()
    {
        if (dialogueOpen && continueDialogue)
        {
            // found factors or support actors message
            if (factorFound && speakingNPC.factor != Factor.None)
            {
                StartCoroutine(FoundFactor());
            }
            else if (supportFound && speakingNPC.support != Support.None)
            {
                StartCoroutine(FoundSupport());
            }
            else
            {
                // With 3 lines, the call that finds scrollCount at 2 raises it to 3. Since 3 is
                // not below 3, the dialogue closes.
                scrollCount++;

                if(scrollCount < currDialogue.Count)
                {
                    ChangeWindow(speakingNPC, scrollCount);

                    dialogueText.text = currDialogue[scrollCount];

                    // If currOrder is shorter than currDialogue, the previous name and portrait
                    // stay on screen.
                    if(scrollCount < currOrder.Count)
                    {
                        nameText.text = speakingNPC.names[currOrder[scrollCount]];
                        portrait.sprite = speakingNPC.portraits[currOrder[scrollCount]];
                    }

                    if (speakingNPC.isJournalTrigger[scrollCount])
                    {
                        factorFoundIcon.SetTrigger("Next");
                        journal.WriteEntry();
                    }

                    if (speakingNPC.isAnimationTrigger[scrollCount])
                    {
                        animationTriggers.TriggerAnimation();
                        pointerChange.CursorExit();
                    }
                }
                else
                {
                    // close dialogue
                    StartCoroutine(CloseDialogue(speakingNPC, true));
                }
            }
        }
    }

    private IEnumerator FoundFactor()
    {
        GameManager.instance.FactorFound(speakingNPC.factor);

        continueDialogue = false;

        factorFoundIcon.SetTrigger("Next");

        yield return new WaitForSeconds(1.5f);

        // The flag is cleared before re-entering ContinueDialogue; otherwise the same notice would
        // start again in a loop.
        factorFound = false;
        continueDialogue = true;
        ContinueDialogue();
    }

    private IEnumerator FoundSupport()
    {
        GameManager.instance.SupportFound(speakingNPC.support);

        continueDialogue = false;

        factorFoundIcon.SetTrigger("Next");

        yield return new WaitForSeconds(1.5f);

        supportFound = false;
        continueDialogue = true;
        ContinueDialogue();
    }

    public IEnumerator CloseDialogue(NPC npc, bool nextSection = false)
    {
        pointerChange.CursorExit();

        dialogueOpen = false;
        dialogueWindow.SetActive(false);

        // Cleared before the 0.1-second wait, so anything reading speakingNPC after closing finds
        // null.
        speakingNPC = null;

        // Only the first conversation with an NPC counts toward npcCount, and only then are a
        // talk-once NPC's marks removed.
        if (!npc.talkedTo)
        {
            if (npc.talkOnce)
            {
                npc.RemoveMarks();
            }

            npcCount++;
        }

        npc.talkedTo = true;

        continueDialogueButton.SetActive(false);

        // same as start scrolling
        yield return new WaitForSeconds(0.1f);

        // Runs after the delay. In the listed sections the player stays in interacting mode after
        // the window closes; in all others movement is given back.
        player.SetInteracting(
            GameManager.instance.gameSection == GameSection.PathwaysSteps
            || GameManager.instance.gameSection == GameSection.DialGame
            || GameManager.instance.gameSection == GameSection.FactorsPuzzle
            || GameManager.instance.gameSection == GameSection.SupportingActorsPuzzle
            || GameManager.instance.gameSection == GameSection.StrategiesPuzzle
            || GameManager.instance.gameSection == GameSection.PathwaysPuzzleIntro
            || GameManager.instance.gameSection == GameSection.PathwaysPuzzle1
            || GameManager.instance.gameSection == GameSection.PathwaysPuzzle2
            || GameManager.instance.gameSection == GameSection.PathwaysOverview
            || GameManager.instance.gameSection == GameSection.End
            );

        // Only the end-of-lines path from ContinueDialogue passes true, so other callers never
        // advance the section.
        if (nextSection)
        {
            switch (GameManager.instance.GetSection())
            {
                case GameSection.Tutorial:
                    // Tutorial and AdamaAdvice zero the counter on their first close. firstTime is
                    // cleared whenever a section advances, so the next resetting section starts
                    // fresh.
                    if (!firstTime)
                    {
                        ResetNPCCount();
                        firstTime = true;
                    }
                    if (npcCount == 2)
                    {
                        GameManager.instance.NextSection();
                        firstTime = false;
                    }
                    break;
                case GameSection.FindFactors:
                    // FindFactors and FindSupportingActors never reset, so their thresholds
                    // include NPCs counted since the last reset.
                    if (npcCount == 12)
                    {
                        GameManager.instance.NextSection();
                        firstTime = false;
                    }
                    break;
                case GameSection.FindSupportingActors:
                    if (npcCount == 8)
                    {
                        GameManager.instance.NextSection();
                        firstTime = false;
                    }
                    break;
                case GameSection.AdamaAdvice:
                    if (!firstTime)
                    {
                        ResetNPCCount();
                        firstTime = true;
                    }

                    if (npcCount == 4)
                    {
                        GameManager.instance.NextSection();
                        firstTime = false;
                    }
                    break;
                // skip the steps
                case GameSection.PathwaysSteps:
                // Every section in this group advances on any completed dialogue, whatever
                // npcCount is.
                case GameSection.PathwaysStepsDone:
                case GameSection.PathwaysFactorsDone:
                case GameSection.PathwaysSupportingActorsDone:
                case GameSection.PathwaysStrategiesDone:
                case GameSection.PathwaysPuzzleIntro:
                case GameSection.PathwaysDone:
                    GameManager.instance.NextSection();
                    break;
            }
        }
    }

    public bool isTalking()
    {
        // False during the 0.1 seconds after opening and from the moment CloseDialogue starts.
        return dialogueOpen;
    }

    public void ResetNPCCount()
    {
        npcCount = 0;
    }
}

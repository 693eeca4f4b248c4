// Builds the village scene in code, as Unity would load it from the scene file: the objects, their
// components, the values of their serialized fields and what the buttons and the blocks' event
// triggers call. Portraits are blank placeholders with a name. The camera stands at the world's
// origin, so a screen point is the world point of the same x and y.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VillageScene
{
    public const int uiLayer = 5, obstacleLayer = 8;

    public readonly Color guideWindow = new Color(1f, 0.9f, 0.6f);
    public readonly Color playerWindow = new Color(0.6f, 0.8f, 1f);
    public readonly Color adamaWindow = new Color(0.9f, 0.7f, 1f);
    public readonly Color villagerWindow = new Color(0.7f, 1f, 0.7f);

    public DialogueSystem ds;
    public GameManager gameManager;
    public Meters meters;
    public Player player;

    public GameObject dialogueWindow, continueButton;
    public TextMeshProUGUI dialogueText, nameText, journalPage;
    public Image portrait;
    public Animator foundIcon;
    public Animator[] animations;
    public Transform obstacle, journalIcon;

    // the NPCs that a click reaches and the marks over them, by name
    public readonly Dictionary<string, NPC> npcs = new Dictionary<string, NPC>();
    public readonly Dictionary<string, GameObject> marks = new Dictionary<string, GameObject>();
    public NPC tutorialNPC6_2, tutorialNPC8_2, tutorialNPC10_2;

    public FactorsPuzzle factorsPuzzle;
    public SupportsPuzzle supportsPuzzle;
    public StrategiesPuzzle strategiesPuzzle;

    // the puzzles' blocks and slots by name, and what a block's event trigger calls on press and release
    public readonly Dictionary<string, Transform> blocks = new Dictionary<string, Transform>();
    public readonly Dictionary<string, Transform> slots = new Dictionary<string, Transform>();
    public readonly Dictionary<string, UnityEvent> press = new Dictionary<string, UnityEvent>();
    public readonly Dictionary<string, UnityEvent> release = new Dictionary<string, UnityEvent>();

    // the buttons' onClick, and each puzzle's warning, by name
    public readonly Dictionary<string, UnityEvent> buttons = new Dictionary<string, UnityEvent>();
    public readonly Dictionary<string, Animator> warnings = new Dictionary<string, Animator>();
    public readonly List<ParticleSystem> confetti = new List<ParticleSystem>();

    private readonly Sprite playerPortrait = new Sprite { name = "Player" };

    public VillageScene()
    {
        Engine.Reset();
        Make<Camera>("Main Camera", new Vector3(0, 0, -10));

        dialogueWindow = Make<Image>("Dialogue Window").gameObject;
        dialogueWindow.SetActive(false);
        continueButton = new GameObject("Continue Button");
        continueButton.SetActive(false);
        dialogueText = Make<TextMeshProUGUI>("Dialogue Text");
        nameText = Make<TextMeshProUGUI>("Name Text");
        portrait = Make<Image>("Portrait");
        foundIcon = Make<Animator>("Found Icon");

        journalPage = Make<TextMeshProUGUI>("Journal Page");
        List<string> entries = new List<string> { "Talk to everyone in the village." };
        entries.AddRange(Enumerable.Range(0, 8).Select(i => "Factor: " + (Factor)i));
        Journal journal = Make<Journal>("Journal").Set("page", journalPage).Set("entries", entries);
        journalIcon = Box("Journal Icon", new Vector3(-1, -1), Vector3.one, uiLayer);

        animations = new[] { Make<Animator>("Gate"), Make<Animator>("Sunset") };
        player = Make<Player>("Player", new Vector3(8, 2)).Set("speed", 5f);

        ds = Make<DialogueSystem>("Dialogue System").Set("player", player).Set("dialogueWindow", dialogueWindow)
            .Set("continueDialogueButton", continueButton).Set("dialogueText", dialogueText).Set("nameText", nameText)
            .Set("portrait", portrait).Set("journal", journal)
            .Set("animationTriggers", Make<AnimationTriggers>("Animation Triggers").Set("animations", animations))
            .Set("guideWindow", guideWindow).Set("playerWindow", playerWindow).Set("adamaWindow", adamaWindow)
            .Set("villagerWindow", villagerWindow).Set("arrow", new GameObject("Arrow")).Set("factorFoundIcon", foundIcon)
            .Set("pointerChange", Make<MousePointerChange>("Mouse Pointer"));
        buttons["continue"] = new UnityEvent();
        buttons["continue"].AddListener(ds.ContinueDialogue);

        meters = Make<Meters>("Meters");
        gameManager = Make<GameManager>("Game Manager").Set("meters", meters).Set("ds", ds);

        // the walk: a grid of 32 by 16 cells from (-2, -2), and a well across it
        Pathfinding pathfinder = Make<Pathfinding>("Pathfinder", new Vector3(-2, -2)).Set("player", player)
            .Set("width", 32).Set("height", 16).Set("obstacleLayer", (LayerMask)(1 << obstacleLayer));
        Make<TargetToMouse>("Target").Set("player", player).Set("pathfinder", pathfinder).Set("ds", ds);
        obstacle = Box("Well", new Vector3(10, 3), new Vector3(1, 7, 1), obstacleLayer);

        AddNPC("Guide", NPC.NPCType.Guide, false,
            new[] { "Welcome to the village.", "Where do I begin?", "Talk to everyone; your journal keeps what you learn." },
            "Come back to me when you are ready for the next step.", journalLine: 2, animationLine: 1);
        for (int i = 1; i <= 12; i++)
        {
            // villagers 1 to 8 each tell of a factor, the others only greet
            AddNPC("Villager" + i, NPC.NPCType.Villager, true, new[] { "Good day, I am Villager" + i + ".", "Good day to you." },
                null, journalLine: i <= 8 ? 1 : -1).factor = i <= 8 ? (Factor)(i - 1) : Factor.None;
        }
        for (int i = 1; i <= 8; i++)
        {
            AddNPC("Supporter" + i, NPC.NPCType.Villager, true, new[] { "I can help the mothers here.", "Thank you." }, null)
                .support = (Support)(i - 1);
        }
        AddNPC("Adama", NPC.NPCType.Adama, false, new[] { "I am Adama.", "What do you advise?", "Ask the elders, then come back." },
            "Go well.", animationLine: 1);
        for (int i = 1; i <= 4; i++)
        {
            AddNPC("Elder" + i, NPC.NPCType.Villager, true, new[] { "Listen to the mothers.", "I will." }, null);
        }

        tutorialNPC6_2 = AddNPC("Guide", NPC.NPCType.Guide, false, new[] { "The motivators are in place. Now the barriers." }, null, clickable: false);
        tutorialNPC8_2 = AddNPC("Guide", NPC.NPCType.Guide, false, new[] { "The providers come first. Now the others." }, null, clickable: false);
        tutorialNPC10_2 = AddNPC("Guide", NPC.NPCType.Guide, false, new[] { "The partner network has started. Now the strategies." }, null, clickable: false);

        factorsPuzzle = Puzzle<FactorsPuzzle>("factors", 100, new[] { "Motivator1", "Motivator2", "Barrier1", "Barrier2", "Factor5" }, 4,
            new[] { "confettiM1", "confettiM2", "confettiB1", "confettiB2" }, "tutorialNPC6_2", tutorialNPC6_2);
        supportsPuzzle = Puzzle<SupportsPuzzle>("supports", 200, new[] { "Support1", "Support2", "Support3", "Support4", "Support5" }, 4,
            new[] { "confettiS1", "confettiS2", "confettiS3", "confettiS4" }, "tutorialNPC8_2", tutorialNPC8_2);
        strategiesPuzzle = Puzzle<StrategiesPuzzle>("strategies", 300, Enumerable.Range(1, 8).Select(i => "Strategy" + i).ToArray(), 8,
            new[] { "confettiS1", "confettiS2", "confettiS3", "confettiS4" }, "tutorialNPC10_2", tutorialNPC10_2);
        for (int i = 5; i <= 8; i++)
        {
            buttons["back " + i] = new UnityEvent();
            buttons["back " + i].AddListener(Call(strategiesPuzzle, "Strategy" + i + "Back"));
        }

        // Unity wakes the scene as it loads
        Engine.Frame();
    }

    /// <summary>
    /// An NPC whose lines are said in turn by the NPC and the player, with one post-dialogue line
    /// or none. A clickable NPC stands in a row at the top of the village with a mark over it.
    /// </summary>
    private NPC AddNPC(string name, NPC.NPCType type, bool talkOnce, string[] lines, string postLine,
        int journalLine = -1, int animationLine = -1, bool clickable = true)
    {
        NPC npc = Make<NPC>(name, new Vector3(2 * (npcs.Count % 15), 10 + npcs.Count / 15));
        npc.Set("ds", ds).Set("marks", clickable ? new[] { marks[name] = new GameObject(name + " Mark") } : new GameObject[0]);
        npc.talkOnce = talkOnce;
        npc.dialogue = lines.ToList();
        npc.order = lines.Select((line, i) => i % 2).ToList();
        npc.postDialogue = postLine == null ? new List<string>() : new List<string> { postLine };
        npc.postOrder = new List<int> { 0 };
        npc.npcTypes = npc.order.Select(speaker => speaker == 0 ? type : NPC.NPCType.Player).ToArray();
        npc.isJournalTrigger = npc.order.Select((speaker, i) => i == journalLine).ToArray();
        npc.isAnimationTrigger = npc.order.Select((speaker, i) => i == animationLine).ToArray();
        npc.names = new[] { name, "Player" };
        npc.portraits = new[] { new Sprite { name = name }, playerPortrait };
        if (clickable)
        {
            npc.gameObject.AddComponent<BoxCollider>();
            npcs[name] = npc;
        }
        return npc;
    }

    /// <summary>
    /// A puzzle's blocks in a row from x at y 0, each with its home; the slots of the first four
    /// blocks 5 above them. A numbered block's event trigger calls its own pair of methods, the
    /// others the generic StartFollowMouse and StopFollowMouse.
    /// </summary>
    private T Puzzle<T>(string title, float x, string[] blockNames, int numbered, string[] confettiNames,
        string tutorialField, NPC tutorialNPC) where T : MonoBehaviour, new()
    {
        T puzzle = Make<T>(title, new Vector3(x, 0));
        Transform[] row = new Transform[blockNames.Length], homes = new Transform[blockNames.Length];
        for (int i = 0; i < blockNames.Length; i++)
        {
            string name = blockNames[i], field = char.ToLower(name[0]) + name.Substring(1);
            row[i] = blocks[name] = Place(name, new Vector3(x + 2 * i, 0));
            homes[i] = Place(name + " Home", new Vector3(x + 2 * i, 0));
            press[name] = new UnityEvent();
            release[name] = new UnityEvent();
            if (i < numbered)
            {
                puzzle.Set(field + "Block", row[i]);
                press[name].AddListener(Call(puzzle, "StartFollowMouse" + name));
                release[name].AddListener(Call(puzzle, "StopFollowMouse" + name));
            }
            else
            {
                press[name].AddListener(Call(puzzle, "StartFollowMouse", row[i]));
                release[name].AddListener(Call(puzzle, "StopFollowMouse"));
            }
            if (i < 4)
            {
                puzzle.Set(field + "Slot", slots[name] = Place(name + " Slot", new Vector3(x + 2 * i, 5)));
                ParticleSystem slotConfetti = Make<ParticleSystem>(confettiNames[i]);
                confetti.Add(slotConfetti);
                puzzle.Set(confettiNames[i], slotConfetti);
            }
        }
        ParticleSystem bigConfetti = Make<ParticleSystem>(title + " Big Confetti");
        confetti.Add(bigConfetti);
        warnings[title] = Make<Animator>(title + " Warning");
        buttons["reset " + title] = new UnityEvent();
        buttons["reset " + title].AddListener(Call(puzzle, "ResetPositions"));
        return puzzle.Set("ds", ds).Set(tutorialField, tutorialNPC).Set("maxDistance", 0.5f).Set("blocks", row)
            .Set("originalPos", homes).Set("warning", warnings[title]).Set("bigConfetti", bigConfetti);
    }

    // a listener that calls a puzzle's method by name, as a persistent listener set in the editor does
    private static UnityAction Call(object target, string method, params object[] arguments)
    {
        MethodInfo info = target.GetType().GetMethod(method);
        return () => info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    private static Transform Place(string name, Vector3 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        return gameObject.transform;
    }

    private static T Make<T>(string name, Vector3 position = default) where T : Component, new()
    {
        return Place(name, position).gameObject.AddComponent<T>();
    }

    private static Transform Box(string name, Vector3 position, Vector3 size, int layer)
    {
        BoxCollider box = Make<BoxCollider>(name, position);
        box.size = size;
        box.gameObject.layer = layer;
        return box.transform;
    }
}

using System.Collections.Generic;
using UnityEngine;

public class NPC : MonoBehaviour
{
    /// <summary>
    /// Speaker type of a dialogue line; it picks the window colour.
    /// </summary>
    public enum NPCType
    {
        Guide,
        Player,
        Adama,
        Villager
    }

    [SerializeField] private DialogueSystem ds;

    // marks over the NPC, hidden after a talk-once NPC has been talked to
    [SerializeField] private GameObject[] marks;

    public bool talkOnce;
    public bool talkedTo;

    public Factor factor = Factor.None;
    public Support support = Support.None;

    [Space]
    public List<string> dialogue;
    public List<int> order;
    public List<string> postDialogue;
    public List<int> postOrder;

    // one entry per dialogue line
    public bool[] isJournalTrigger;
    public bool[] isAnimationTrigger;
    public NPCType[] npcTypes;

    // speakers, indexed by the values in order and postOrder
    public string[] names;
    public Sprite[] portraits;

    public void RemoveMarks()
    {
        foreach (GameObject mark in marks)
        {
            mark.SetActive(false);
        }
    }

    private void OnMouseDown()
    {
        if (!ds.isTalking())
        {
            ds.OpenDialogue(this);
        }
    }
}

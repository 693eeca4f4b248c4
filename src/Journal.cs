using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Journal : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI page;

    // written in this order, one each time a journal line of a dialogue is reached
    [SerializeField] private List<string> entries;

    private int nextEntry = 0;

    public void WriteEntry()
    {
        if (nextEntry < entries.Count)
        {
            page.text += entries[nextEntry] + "\n";
            nextEntry++;
        }
    }
}

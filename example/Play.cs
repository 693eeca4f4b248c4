// Does Unity's part for a player at a terminal: over the scene it runs the frames and turns typed
// commands into what Unity would pass to the game: a click, a block's event trigger, a button's
// onClick. After each command it tells what the screen now shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each command ends with Engine.Run(moment) or its own wait, so coroutines and walking move on
/// before Screen reads the state.
/// </summary>
public class Play
{
    // game time that passes after each command but wait
    public const float moment = 0.2f;

    // the sections whose screen, with the button that moves the story on, is not in this code
    private static readonly GameSection[] sectionButtons =
    {
        GameSection.Welcome, GameSection.DialGame, GameSection.PathwaysPuzzle1, GameSection.PathwaysPuzzle2, GameSection.PathwaysOverview
    };

    public readonly VillageScene scene = new VillageScene();

    public Play()
    {
        Engine.Run(moment);
    }

    public string Intro()
    {
        return "NPCs: " + string.Join(", ", scene.npcs.Keys) + "\n"
            + "Blocks: " + string.Join(", ", scene.blocks.Keys) + "\n"
            + "Slots: " + string.Join(", ", scene.slots.Select(slot => slot.Key + " " + Point(slot.Value.position))) + "\n"
            + Screen();
    }

    public void Talk(string name)
    {
        // The camera is at the origin, so clicking the NPC's own x and y hits its collider and the
        // click frame sends OnMouseDown.
        Engine.Click(scene.npcs[name].transform.position.x, scene.npcs[name].transform.position.y);
        Engine.Run(moment);
    }

    public void Next()
    {
        // Invokes the continue listeners directly, as onClick would, without checking that the
        // button is shown; Do checks first.
        scene.buttons["continue"].Invoke();
        Engine.Run(moment);
    }

    public void Drag(string block, float x, float y)
    {
        scene.press[block].Invoke();
        Engine.MoveMouse(x, y);
        // Between press and release one frame runs with the mouse at (x, y), so behaviours' Update
        // sees the new pointer before the release event.
        Engine.Frame();
        scene.release[block].Invoke();
        Engine.Run(moment);
    }

    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line gives an empty reply and runs no frame.
        if (words.Length == 0)
        {
            return "";
        }

        // Snapshots block positions, warning trigger counts and confetti plays, which are compared
        // after the command to report what changed.
        Dictionary<string, Vector3> before = scene.blocks.ToDictionary(block => block.Key, block => block.Value.position);
        int warnings = scene.warnings.Values.Sum(warning => warning.triggers.Count);
        int confetti = scene.confetti.Sum(particles => particles.timesPlayed);
        string argument = words.Length > 1 ? words[1] : "";
        // For drag the block name is skipped too; a non-number word becomes NaN, so "click 3 x"
        // gives [3, NaN] and falls to default.
        float[] numbers = words.Skip(words[0] == "drag" ? 2 : 1)
            .Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();

        switch (words[0])
        {
            // A case whose guard fails falls to the same word's plain case, or, for words without
            // one, to default.
            case "talk" when scene.npcs.ContainsKey(argument):
                Talk(argument);
                break;
            case "talk":
                return "No NPC named '" + argument + "'.";
            case "next" when scene.continueButton.activeSelf:
                Next();
                break;
            case "next":
                return "The continue button is not shown.";
            case "click" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Engine.Click(numbers[0], numbers[1]);
                Engine.Run(moment);
                break;
            case "drag" when scene.blocks.ContainsKey(argument) && numbers.Length == 2 && !numbers.Any(float.IsNaN):
                Drag(argument, numbers[0], numbers[1]);
                // Dropping it from the snapshot makes the dragged block always reported, even when
                // it ends where it began.
                before.Remove(argument);
                break;
            // Both labels share one body that rebuilds the key from the word and argument, e.g.
            // "reset factors"; an unknown name falls to default.
            case "reset" when scene.buttons.ContainsKey("reset " + argument):
            case "back" when scene.buttons.ContainsKey("back " + argument):
                scene.buttons[words[0] + " " + argument].Invoke();
                Engine.Run(moment);
                break;
            // wait 1 runs 50 frames of 0.02 s; a negative or missing number is not understood.
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Engine.Run(numbers[0]);
                break;
            // Only in the listed sections is the story moved on here, by stepping the section to
            // the enum's next value.
            case "section" when sectionButtons.Contains(scene.gameManager.gameSection):
                scene.gameManager.NextSection();
                Engine.Run(moment);
                break;
            case "section":
                return "No button moves the story on in " + scene.gameManager.gameSection + ".";
            default:
                return "Not understood: '" + line.Trim() + "'. Commands: talk NAME, next, click X Y, drag BLOCK X Y, "
                    + "reset factors|supports|strategies, back 5|6|7|8, wait SECONDS, section.";
        }

        List<string> happened = scene.blocks.Where(block => !before.ContainsKey(block.Key) || before[block.Key] != block.Value.position)
            .Select(block => block.Key + " at " + Point(block.Value.position)).ToList();
        if (scene.warnings.Values.Sum(warning => warning.triggers.Count) > warnings)
        {
            happened.Add("a warning");
        }
        if (scene.confetti.Sum(particles => particles.timesPlayed) > confetti)
        {
            happened.Add("confetti");
        }
        return Screen() + (happened.Count > 0 ? "\n  " + string.Join("; ", happened) : "");
    }

    public string Screen()
    {
        GameManager game = scene.gameManager;
        // Trimming the final newline makes the text after the last one the newest entry; with no
        // newline LastIndexOf gives -1 and the whole text is shown.
        string journal = scene.journalPage.text.TrimEnd('\n');
        return $"[{game.gameSection}] health {scene.meters.health:0.00}, resources {scene.meters.resources:0.00}, "
            + $"factors found {game.factorsFound.Count(found => found)}/8, supports found {game.supportsFound.Count(found => found)}/8, "
            + $"player at {Point(scene.player.transform.position)}, journal: {journal.Substring(journal.LastIndexOf('\n') + 1)}\n  "
            + (scene.dialogueWindow.activeSelf ? scene.nameText.text + ": " + scene.dialogueText.text : "(no dialogue)");
    }

    private static string Point(Vector3 position)
    {
        // Invariant culture keeps a dot as separator and 0.## drops trailing zeros: (8, 2) or
        // (9.5, 2.25).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", position.x, position.y);
    }
}

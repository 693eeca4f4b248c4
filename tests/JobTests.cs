/*
 * Drives the village game end to end through a Play driver and checks what the player would see:
 * dialogue text and speaker, window colour, journal entries, animator triggers recorded by the
 * stubs, the game section, the health and resources meters, and block and player positions. xUnit
 * makes a new JobTests instance for each test, so each test builds its own Play. Each test acts on
 * play.scene through talks, clicks, button invokes and drags, and lets game time pass with
 * Engine.Run or Engine.Frame. TalkThrough steps a talk until its window closes. Several tests set
 * gameSection directly, to start inside a puzzle without playing up to it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and the engine's clock are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private readonly Play play = new Play();

    private VillageScene scene => play.scene;

    private void Talk(string name) => play.Talk(name);

    // steps the dialogue, waiting out a found message
    private void Next()
    {
        play.Next();
        // When a step turns up a found message, continueDialogue is false and 1.5 seconds pass;
        // the found-item test shows that the message holds the old line at 1.4 seconds and gives
        // way by 1.6.
        Engine.Run(scene.ds.continueDialogue ? 0 : 1.5f);
    }

    private void TalkThrough(string name)
    {
        Talk(name);
        // At most ten steps, so a window that never closes cannot hang the test; a talk that opens
        // no window, such as a finished talk-once NPC, takes no step.
        for (int i = 0; i < 10 && scene.dialogueWindow.activeSelf; i++)
        {
            Next();
        }
    }

    private void Drag(string block, string slot) => play.Drag(block, scene.slots[slot].position.x, scene.slots[slot].position.y);

    /// <summary>
    /// The window's Image colour shows who is speaking: guideWindow on the guide's line and
    /// playerWindow on the player's, as the first test checks.
    /// </summary>
    private Color WindowColor => scene.dialogueWindow.GetComponent<Image>().color;

    [Fact]
    public void TalkStepsTheLinesAndClosesOnceTheyEnd()
    {
        NPC guide = scene.npcs["Guide"];
        // Opens the talk with a click at the guide's position rather than through Talk.
        Engine.Click(guide.transform.position.x, guide.transform.position.y);
        Assert.True(scene.dialogueWindow.activeSelf);
        Assert.Equal(("Welcome to the village.", "Guide"), (scene.dialogueText.text, scene.nameText.text));
        Assert.Same(guide.portraits[0], scene.portrait.sprite);
        Assert.Equal(scene.guideWindow, WindowColor);

        // the click that opened the window does not step it
        scene.buttons["continue"].Invoke();
        Assert.Equal("Welcome to the village.", scene.dialogueText.text);
        Engine.Run(0.2f);

        Next();
        Assert.Equal(("Player", scene.playerWindow), (scene.nameText.text, WindowColor));
        // The player's line fires the Play trigger on the first entry of scene.animations, and the
        // journal stays empty until the next step.
        Assert.Equal(new[] { "Play" }, scene.animations[0].triggers);
        Assert.Equal("", scene.journalPage.text);
        Next();
        // The third line writes the task to the journal, ending with a newline.
        Assert.Equal("Talk to everyone in the village.\n", scene.journalPage.text);
        Next();
        Assert.False(scene.dialogueWindow.activeSelf);

        Talk("Guide");
        Assert.Equal("Come back to me when you are ready for the next step.", scene.dialogueText.text);

        // a talk-once NPC loses its marks and says nothing more
        TalkThrough("Guide");
        TalkThrough("Villager9");
        // Villager9's mark hides once its talk has ended, while the guide's mark stays shown.
        Assert.False(scene.marks["Villager9"].activeSelf);
        Assert.True(scene.marks["Guide"].activeSelf);
        Talk("Villager9");
        Assert.False(scene.dialogueWindow.activeSelf);
    }

    [Fact]
    public void FindingAFactorOrASupportShowsTheIconAndKeepsIt()
    {
        Talk("Villager3");
        scene.buttons["continue"].Invoke();
        // Stepping Villager3's first line shows the found icon; the eight flags are zero-based, so
        // Villager3 sets index 2.
        Assert.Equal(new[] { "Next" }, scene.foundIcon.triggers);
        Assert.Equal(new[] { false, false, true, false, false, false, false, false }, scene.gameManager.factorsFound);

        // The found message holds the first line for between 1.4 and 1.6 seconds before the next
        // line shows.
        Engine.Run(1.4f);
        Assert.Equal("Good day, I am Villager3.", scene.dialogueText.text);
        Engine.Run(0.2f);
        Assert.Equal("Good day to you.", scene.dialogueText.text);
        Assert.Equal("Talk to everyone in the village.\n", scene.journalPage.text);
        Next();

        TalkThrough("Supporter4");
        // Supporter4 sets index 3 of supportsFound, and among the factor flags only Villager3's is
        // set.
        Assert.Equal(new[] { false, false, false, true, false, false, false, false }, scene.gameManager.supportsFound);
        Assert.All(scene.gameManager.factorsFound.Where((found, i) => i != 2), found => Assert.False(found));
    }

    [Fact]
    public void TalksMoveTheStoryOnAtTheirCounts()
    {
        GameManager game = scene.gameManager;
        game.NextSection();

        // the first talk of the tutorial is not counted
        TalkThrough("Guide");
        TalkThrough("Villager9");
        // The guide's talk was not counted, so one counted talk leaves the tutorial in place;
        // Villager10 makes the second and moves the section on.
        Assert.Equal(GameSection.Tutorial, game.gameSection);
        TalkThrough("Villager10");
        Assert.Equal(GameSection.PathwaysSteps, game.gameSection);
        Assert.False(scene.player.isInteracting);

        // a step section moves on at any close, and PathwaysSteps keeps the player from walking
        TalkThrough("Guide");
        Assert.Equal(GameSection.DialGame, game.gameSection);
        Assert.True(scene.player.isInteracting);
        game.NextSection();
        TalkThrough("Guide");
        Assert.Equal(GameSection.FindFactors, game.gameSection);

        // FindFactors counts on from the tutorial's two to twelve
        foreach (string name in new[] { "Villager1", "Villager2", "Villager3", "Villager4", "Villager5", "Villager6", "Villager7", "Villager8", "Villager11" })
        {
            TalkThrough(name);
        }
        // The nine talks above bring the count from 2 to 11; Villager12 makes the twelfth.
        Assert.Equal(GameSection.FindFactors, game.gameSection);
        TalkThrough("Villager12");
        Assert.Equal(GameSection.FactorsPuzzle, game.gameSection);
        Assert.True(game.factorsFound.All(found => found));

        // the supporting actors are counted from 0
        game.NextSection();
        TalkThrough("Guide");
        Assert.Equal(GameSection.FindSupportingActors, game.gameSection);
        for (int i = 1; i <= 7; i++)
        {
            TalkThrough("Supporter" + i);
        }
        // Seven supporters leave the section in place; the eighth moves it on, so eight counted
        // talks are needed.
        Assert.Equal(GameSection.FindSupportingActors, game.gameSection);
        TalkThrough("Supporter8");
        Assert.Equal(GameSection.SupportingActorsPuzzle, game.gameSection);

        // the first talk of AdamaAdvice is not counted either
        game.gameSection = GameSection.PathwaysDone;
        TalkThrough("Guide");
        Assert.Equal(GameSection.AdamaAdvice, game.gameSection);
        foreach (string name in new[] { "Adama", "Elder1", "Elder2", "Elder3" })
        {
            TalkThrough(name);
        }
        // Adama and the first three elders make four counted talks after the uncounted guide;
        // Elder4 is the fifth and reaches End.
        Assert.Equal(GameSection.AdamaAdvice, game.gameSection);
        TalkThrough("Elder4");
        Assert.Equal(GameSection.End, game.gameSection);
        // At End the closed talk frees the player, but a further talk with Adama leaves
        // isInteracting set.
        Assert.False(scene.player.isInteracting);
        TalkThrough("Adama");
        Assert.True(scene.player.isInteracting);
    }

    [Fact]
    public void FactorsPuzzleTakesTheMotivatorsFirstAndCostsHealthForWrongDrops()
    {
        scene.gameManager.gameSection = GameSection.FactorsPuzzle;

        // before the motivators, the barrier slots only warn
        Drag("Barrier1", "Barrier1");
        Drag("Factor5", "Barrier2");
        Assert.Equal(new[] { "Warn", "Warn" }, scene.warnings["factors"].triggers);
        // The refused block is back at its start, (104, 0); Assert.Equal compares Vector3 with
        // Equals, which is exact, not with the float-tolerant ==.
        Assert.Equal(scene.blocks["Barrier1"].position, new Vector3(104, 0));
        Assert.Equal(1f, scene.meters.health);

        // the motivators go into either motivator slot, then the follow-up talk opens
        Drag("Motivator1", "Motivator2");
        Drag("Motivator2", "Motivator1");
        Assert.Equal(scene.slots["Motivator2"].position, scene.blocks["Motivator1"].position);
        // Once both motivators are in, the follow-up talk opens on tutorialNPC6_2's first line,
        // and one step closes it.
        Assert.Equal(scene.tutorialNPC6_2.dialogue[0], scene.dialogueText.text);
        Next();
        Assert.False(scene.dialogueWindow.activeSelf);

        Drag("Factor5", "Barrier1");
        Drag("Barrier2", "Motivator1");
        // Each of the two wrong drops above costs 0.2 health: 1 - 2 × 0.2 = 0.6, compared to four
        // decimal places.
        Assert.Equal(0.6f, scene.meters.health, 4);

        scene.buttons["reset factors"].Invoke();
        // Reset returns every block left of x 200 to y 0, so all four blocks can be placed again.
        Assert.All(scene.blocks.Values.Where(b => b.position.x < 200), b => Assert.Equal(0f, b.position.y));
        foreach (string block in new[] { "Motivator1", "Motivator2", "Barrier2", "Barrier1" })
        {
            Drag(block, block);
        }
        // The section moves on between 2.7 and 2.9 seconds after the last correct drop.
        Engine.Run(2.7f);
        Assert.Equal(GameSection.FactorsPuzzle, scene.gameManager.gameSection);
        Engine.Run(0.2f);
        Assert.Equal(GameSection.PathwaysFactorsDone, scene.gameManager.gameSection);
    }

    [Fact]
    public void SupportsPuzzleTakesBlockOneFirst()
    {
        scene.gameManager.gameSection = GameSection.SupportingActorsPuzzle;

        Drag("Support2", "Support2");
        // Before block 1 is in, even Support2 on its own slot only warns, and no health is lost.
        Assert.Equal(new[] { "Warn" }, scene.warnings["supports"].triggers);
        Drag("Support2", "Support1");
        // Support2 in block 1's slot is wrong and costs 0.2, leaving 0.8.
        Assert.Equal(0.8f, scene.meters.health, 4);

        Drag("Support1", "Support1");
        Assert.Equal(scene.tutorialNPC8_2.dialogue[0], scene.dialogueText.text);
        Next();
        Assert.False(scene.dialogueWindow.activeSelf);

        Drag("Support5", "Support1");
        // A second wrong drop takes another 0.2: 0.8 - 0.2 = 0.6.
        Assert.Equal(0.6f, scene.meters.health, 4);
        foreach (string block in new[] { "Support2", "Support3", "Support4" })
        {
            Drag(block, block);
        }
        Assert.Equal(scene.slots["Support4"].position, scene.blocks["Support4"].position);
        // The section moves on within 3.1 seconds of the last drop.
        Engine.Run(3.1f);
        Assert.Equal(GameSection.PathwaysSupportingActorsDone, scene.gameManager.gameSection);
    }

    [Fact]
    public void StrategiesPuzzleChargesResourcesAndRefundsTheWrongCards()
    {
        scene.gameManager.gameSection = GameSection.StrategiesPuzzle;

        Drag("Strategy2", "Strategy2");
        Drag("Strategy6", "Strategy2");
        Assert.Equal(new[] { "Warn", "Warn" }, scene.warnings["strategies"].triggers);
        // Drops that only warn charge no resources.
        Assert.Equal(1f, scene.meters.resources);

        // card 1 goes into any slot and opens the follow-up talk
        Drag("Strategy1", "Strategy3");
        Assert.Equal(scene.slots["Strategy3"].position, scene.blocks["Strategy1"].position);
        // Card 1 costs 0.25 of the resources meter, leaving 0.75.
        Assert.Equal(0.75f, scene.meters.resources, 4);
        Assert.Equal(scene.tutorialNPC10_2.dialogue[0], scene.dialogueText.text);
        Next();

        // Each wrong card is charged its own cost when dropped; its back button refunds that cost
        // and returns the card to y 0.
        foreach ((int card, float cost) in new[] { (5, 0.1f), (6, 0.6f), (7, 0.15f), (8, 0.07f) })
        {
            Drag("Strategy" + card, "Strategy1");
            Assert.Equal(0.75f - cost, scene.meters.resources, 4);
            scene.buttons["back " + card].Invoke();
            Assert.Equal(0.75f, scene.meters.resources, 4);
            Assert.Equal(0f, scene.blocks["Strategy" + card].position.y);
        }

        // a placed wrong card that is picked up again frees its slot and is charged once
        Drag("Strategy6", "Strategy1");
        Drag("Strategy6", "Strategy2");
        // Moving Strategy6 from slot 1 to slot 2 charges its 0.6 only once: 0.75 - 0.6 = 0.15.
        Assert.Equal(0.15f, scene.meters.resources, 4);
        scene.buttons["back 6"].Invoke();

        Drag("Strategy2", "Strategy1");
        Drag("Strategy3", "Strategy2");
        Drag("Strategy4", "Strategy4");
        // Cards 2, 3 and 4 spend the remaining 0.75 and empty the meter, while card 1 still sits
        // in slot 3.
        Assert.Equal(0f, scene.meters.resources, 4);
        Engine.Run(3.1f);
        Assert.Equal(GameSection.PathwaysStrategiesDone, scene.gameManager.gameSection);
    }

    [Fact]
    public void AClickOnTheGroundWalksThePlayerAroundTheWell()
    {
        Vector3 start = scene.player.transform.position;

        // a click on the journal's icon, inside the well, or while talking does not walk
        Engine.Click(-1, -1);
        Engine.Click(10, 3);
        Talk("Guide");
        Engine.Click(12, 2);
        Engine.Run(1f);
        // After a second, none of the three clicks has moved the player.
        Assert.Equal(start, scene.player.transform.position);
        TalkThrough("Guide");

        Engine.Click(12.3f, 1.8f);
        // Each frame, the player must stay outside the well, the box from x 9.5 to 10.5 and y -0.5
        // to 6.5.
        for (int i = 0; i < 250; i++)
        {
            Engine.Frame();
            Vector3 p = scene.player.transform.position;
            Assert.False(p.x > 9.5f && p.x < 10.5f && p.y > -0.5f && p.y < 6.5f, "in the well");
        }
        // The walk ends exactly on (12, 2), not on the clicked point (12.3, 1.8).
        Assert.Equal(new Vector3(12, 2), scene.player.transform.position);
    }

    [Fact]
    public void ASecondTalkToATalkOnceNPCLeavesThePlayerFreeToWalk()
    {
        TalkThrough("Villager9");
        Talk("Villager9");
        // The second talk to a talk-once NPC opens nothing, so the player is not held and the
        // click below starts a walk.
        Assert.False(scene.player.isInteracting);
        Engine.Click(12, 2);
        Engine.Run(4f);
        Assert.Equal(new Vector3(12, 2), scene.player.transform.position);
    }

    [Fact]
    public void TheStartAnswersWhatItCannotDoInOneLineAndGoesOn()
    {
        // Each command gets a one-line answer, and a command that fails leaves the game able to go
        // on.
        Assert.Equal("No NPC named 'Bob'.", play.Do("talk Bob"));
        Assert.Equal("The continue button is not shown.", play.Do("next"));
        Assert.StartsWith("Not understood: 'drag Nothing 1 2'.", play.Do("drag Nothing 1 2"));
        // The answer begins with the current section in brackets; asking again reports that no
        // button moves the tutorial on.
        Assert.StartsWith("[Tutorial]", play.Do("section"));
        Assert.Equal("No button moves the story on in Tutorial.", play.Do("section"));
        // The talk answer ends with the speaker's name, a colon and the line.
        Assert.EndsWith("Guide: Welcome to the village.", play.Do("talk Guide"));
    }
}

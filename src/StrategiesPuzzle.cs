/*
 * Runs a drag-and-drop puzzle where eight strategy cards are dropped into four slots, charging
 * resources on each placement and refunding them when a placed wrong card is picked up again.
 * Buttons call a StartFollowMouse method to begin a drag and a StopFollowMouse method to drop,
 * while Update moves the dragged card and watches the placement flags. The shared slotsOccupied
 * array and the s1Correct to s4Correct flags tie every method together. Placing card 1 first
 * unlocks all other cards and opens a dialogue, and placing all four correct cards plays confetti
 * and advances the game after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class StrategiesPuzzle : MonoBehaviour
{
    /// <summary>
    /// Entry 0 to 3 matches strategy1Slot to strategy4Slot; true means some card sits there, and
    /// every drop method checks it before snapping so a slot never holds two cards.
    /// </summary>
    bool []slotsOccupied = new bool[4];
   
    /// <summary>
    /// The card being dragged; only Update reads it, and it is moved only while follow is true.
    /// </summary>
    private Transform currStrategy;
    private Vector3 startPos;
    /// <summary>
    /// Set by every StartFollowMouse method and cleared by the drops and by ResetPositions; Update
    /// moves the card only while it is true.
    /// </summary>
    private bool follow;
    [SerializeField] DialogueSystem ds;
    /// <summary>
    /// Opened through ds once card 1 is placed, and only that one time.
    /// </summary>
    [SerializeField] NPC tutorialNPC10_2;
    /// <summary>
    /// Snap radius for drops, measured as an XY distance in world units; a card dropped farther
    /// than this from every free slot goes back to its start position.
    /// </summary>
    [SerializeField] float maxDistance;

    //Blocks
    [Space]
    [SerializeField] private Transform strategy1Block;
    /// <summary>
    /// Cards 1 to 4 are the ones whose placement sets the correct flags; cards 5 to 8 only take up
    /// a slot and cost resources.
    /// </summary>
    [SerializeField] private Transform strategy2Block;
    [SerializeField] private Transform strategy3Block;
    [SerializeField] private Transform strategy4Block;
    [SerializeField] private Transform strategy5Block;
    [SerializeField] private Transform strategy6Block;
    [SerializeField] private Transform strategy7Block;
    [SerializeField] private Transform strategy8Block;

    //Slots
    [Space]
    [SerializeField] private Transform strategy1Slot;
    [SerializeField] private Transform strategy2Slot;
    [SerializeField] private Transform strategy3Slot;
    [SerializeField] private Transform strategy4Slot;

    //Positions
    [Space]
    [SerializeField] private Transform[]originalPos;
    /// <summary>
    /// Index i of blocks is put back at index i of originalPos by ResetPositions, so originalPos
    /// needs at least as many entries as blocks. The drop and back methods also read originalPos[0]
    /// to [7] directly, as the home positions of cards 1 to 8.
    /// </summary>
    [SerializeField] private Transform[]blocks;

    //Animator
    [Space]
    [SerializeField] private Animator warning;

    //Partnership Network Started
    private bool s1Correct;
    /// <summary>
    /// Each flag turns true when its card lands in any slot, and from then on that card can no
    /// longer be picked up. All four true means all four slots hold correct cards, because there
    /// are only four slots.
    /// </summary>
    private bool s2Correct;
    private bool s3Correct;
    private bool s4Correct;
    /// <summary>
    /// Turned true by Update as soon as card 1 is placed, and never turned false again. Until then
    /// every drop of cards 2 to 8 is refused with the warning.
    /// </summary>
    private bool partnerNetworkDone;

    [Space]
    [SerializeField] private ParticleSystem confettiS1;
    /// <summary>
    /// Each slot has its own confetti, and it plays when a correct card lands in that slot,
    /// whatever the card's number.
    /// </summary>
    [SerializeField] private ParticleSystem confettiS2;
    [SerializeField] private ParticleSystem confettiS3;
    [SerializeField] private ParticleSystem confettiS4;
    [SerializeField] private ParticleSystem bigConfetti;
    /// <summary>
    /// Keeps the win sequence in Update from starting more than once, because the four flags stay
    /// true on every later frame.
    /// </summary>
    private bool once;

    /// <summary>
    /// Kept as a Vector2, so the world point from the camera loses its z value before it is given
    /// to the card's position.
    /// </summary>
    private Vector2 mousePos;
    private void Update()
    {
        // The card is moved to the mouse in world space every frame while a drag is active. The
        // conversion to Vector2 drops z, so the card's z becomes 0 while it is dragged.
        if (follow && currStrategy != null)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currStrategy.position = mousePos;
        }

        // Runs on the first frame after card 1 is placed and sets the gate flag first, so the
        // dialogue opens only once.
        if(!partnerNetworkDone&&s1Correct)
        {
            partnerNetworkDone = true;
            ds.OpenDialogue(tutorialNPC10_2);
        }

        // The check repeats every frame; once stops the confetti and the coroutine from starting
        // again on later frames.
        if(!once&&s1Correct&&s2Correct&&s3Correct&&s4Correct)
        {
            once = true;
            bigConfetti.Play();
            StartCoroutine(GameWon());
        }
    }

    /// <summary>
    /// Gives the big confetti time to play before the next section loads.
    /// </summary>
    IEnumerator GameWon()
    {
        // WaitForSeconds uses scaled time, so a Time.timeScale of zero would keep this coroutine
        // waiting.
        yield return new WaitForSeconds(3);
        GameManager.instance.NextSection();
    }

    /// <summary>
    /// Puts the puzzle back in its start state. Resources already charged are not refunded here,
    /// and partnerNetworkDone and once keep their values.
    /// </summary>
    public void ResetPositions()
    {
        // Moves every card in blocks back to the matching entry of originalPos, including cards
        // that were locked in a slot.
        for(int i =0; i<blocks.Length;i++)
        {
            blocks[i].position = originalPos[i].position;
        }
        // Frees all four slots at once, to match the cards being moved home above.
        System.Array.Clear(slotsOccupied, 0, slotsOccupied.Length);
        // Clearing the flags lets cards 1 to 4 be picked up again. Because partnerNetworkDone
        // stays true, the dialogue does not reopen and cards 2 to 8 can be dropped right away.
        s1Correct = false;
        s2Correct = false;
        s3Correct = false;
        s4Correct = false;
        // Ends any drag in progress so Update stops moving a card that has just been sent home.
        follow = false;
        currStrategy = null;
    }

    /// <summary>
    /// Cards 1 to 4 can only be picked up until they are placed correctly; after that they stay
    /// locked in their slot. Cards 5 to 8 can always be picked up again; a placed one is first sent
    /// back as its back button does, so its slot is freed and its cost refunded.
    /// </summary>
    public void StartFollowMouseStrategy1()
    {
        // A placed card 1 is locked, so the click is ignored and currStrategy and follow stay as
        // they were.
        if(!s1Correct)
        {
            currStrategy = strategy1Block;
            follow = true;
        }
    }

    public void StartFollowMouseStrategy2()
    {
        if (!s2Correct)
        {
            currStrategy = strategy2Block;
            follow = true;
        }
    }

    public void StartFollowMouseStrategy3()
    {
        if (!s3Correct)
        {
            currStrategy = strategy3Block;
            follow = true;
        }
    }
    public void StartFollowMouseStrategy4()
    {
        if (!s4Correct)
        {
            currStrategy = strategy4Block;
            follow = true;
        }
    }
    public void StartFollowMouseStrategy5()
    {
        // Called first so a card already in a slot frees that slot and refunds its cost before it
        // is dragged again. A card at its home position is normally left alone because it is not
        // within 1 unit of any slot.
        Strategy5Back();
        currStrategy = strategy5Block;
        follow = true;
    }
    public void StartFollowMouseStrategy6()
    {
        Strategy6Back();
        currStrategy = strategy6Block;
        follow = true;
    }
    public void StartFollowMouseStrategy7()
    {
        Strategy7Back();
        currStrategy = strategy7Block;
        follow = true;
    }
    public void StartFollowMouseStrategy8()
    {
        Strategy8Back();
        currStrategy = strategy8Block;
        follow = true;
    }



    /// <summary>
    /// Card 1 is the only card that can be dropped before partnerNetworkDone is set, and its
    /// placement is what sets that flag in Update.
    /// </summary>
    public void StopFollowMouseStrategy1() // Correct
    {
        if(!s1Correct)
        { 
            follow = false;
            
            // Slots are tested in the order 1, 2, 3, 4 and the first free one within maxDistance
            // wins, not the nearest. For example, with maxDistance 1.5, a drop 1.4 from slot 1 and
            // 1.2 from slot 2 snaps to slot 1 while it is free.
            if(!slotsOccupied[0]&&Vector2.Distance(strategy1Block.position, strategy1Slot.position) <= maxDistance)
            {
                confettiS1.Play();
                strategy1Block.position = strategy1Slot.position;
                slotsOccupied[0] = true;
                s1Correct = true;
                // Every correct placement charges 0.25, so placing all four correct cards costs
                // 1.0 in total.
                GameManager.instance.meters.LostResources(0.25f);
            }
            else if(!slotsOccupied[1]&& Vector2.Distance(strategy1Block.position, strategy2Slot.position) <= maxDistance)
            {
                confettiS2.Play();
                strategy1Block.position = strategy2Slot.position;
                slotsOccupied[1] = true;
                s1Correct = true;
                GameManager.instance.meters.LostResources(0.25f);
            }
            else if (!slotsOccupied[2] && Vector2.Distance(strategy1Block.position, strategy3Slot.position) <= maxDistance)
            {
                confettiS3.Play();
                strategy1Block.position = strategy3Slot.position;
                slotsOccupied[2] = true;
                s1Correct = true;
                GameManager.instance.meters.LostResources(0.25f);
            }
            else if (!slotsOccupied[3] && Vector2.Distance(strategy1Block.position, strategy4Slot.position) <= maxDistance)
            {
                confettiS4.Play();
                strategy1Block.position = strategy4Slot.position;
                slotsOccupied[3] = true;
                s1Correct = true;
                GameManager.instance.meters.LostResources(0.25f);
            }
            else
               strategy1Block.position = originalPos[0].position;
        }
    }
    /// <summary>
    /// Cards 2 to 4 are rejected with the warning animation until Update sees card 1 placed. Once
    /// allowed, each card tries its own slot first and then the others, and any slot counts as
    /// correct.
    /// </summary>
    public void StopFollowMouseStrategy2() // Correct
    {
        // This method clears follow before checking s2Correct, while cards 1, 3 and 4 clear it
        // only inside that check.
        follow = false;

        if(!s2Correct)
        { 
            // The gate is read here rather than s1Correct. Because it is only set in the next
            // Update after card 1 lands, a drop in that same frame is still refused.
            if(partnerNetworkDone)
            {
                if (!slotsOccupied[1] && Vector2.Distance(strategy2Block.position, strategy2Slot.position) <= maxDistance)
                {
                    confettiS2.Play();
                    strategy2Block.position = strategy2Slot.position;
                    slotsOccupied[1] = true;
                    s2Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[0] && Vector2.Distance(strategy2Block.position, strategy1Slot.position) <= maxDistance)
                {
                    confettiS1.Play();
                    strategy2Block.position = strategy1Slot.position;
                    slotsOccupied[0] = true;
                    s2Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[2] && Vector2.Distance(strategy2Block.position, strategy3Slot.position) <= maxDistance)
                {
                    confettiS3.Play();
                    strategy2Block.position = strategy3Slot.position;
                    slotsOccupied[2] = true;
                    s2Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[3] && Vector2.Distance(strategy2Block.position, strategy4Slot.position) <= maxDistance)
                {
                    confettiS4.Play();
                    strategy2Block.position = strategy4Slot.position;
                    slotsOccupied[3] = true;
                    s2Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else 
                    strategy2Block.position = originalPos[1].position;
            }
            else
            { 
                // When refused, the card goes home and the warning trigger fires, and no slot or
                // resource changes.
                strategy2Block.position = originalPos[1].position;
                warning.SetTrigger("Warn");
            }
        }
    }
    /// <summary>
    /// Works like card 2, but it tries slots in the order 3, 4, 1, 2.
    /// </summary>
    public void StopFollowMouseStrategy3() // Correct
    {
        if(!s3Correct)
        { 
            follow = false;

            if (partnerNetworkDone)
            {
                // The card's own slot is tried first, so when its own slot and another are both
                // free and within range, the own slot is chosen.
                if (!slotsOccupied[2] && Vector2.Distance(strategy3Block.position, strategy3Slot.position) <= maxDistance)
                {
                    confettiS3.Play();
                    strategy3Block.position = strategy3Slot.position;
                    slotsOccupied[2] = true;
                    s3Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[3] && Vector2.Distance(strategy3Block.position, strategy4Slot.position) <= maxDistance)
                {
                    confettiS4.Play();
                    strategy3Block.position = strategy4Slot.position;
                    slotsOccupied[3] = true;
                    s3Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[0] && Vector2.Distance(strategy3Block.position, strategy1Slot.position) <= maxDistance)
                {
                    confettiS1.Play();
                    strategy3Block.position = strategy1Slot.position;
                    slotsOccupied[0] = true;
                    s3Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[1] && Vector2.Distance(strategy3Block.position, strategy2Slot.position) <= maxDistance)
                {
                    confettiS2.Play();
                    strategy3Block.position = strategy2Slot.position;
                    slotsOccupied[1] = true;
                    s3Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else
                    strategy3Block.position = originalPos[2].position;
            }
            else
            { 
                strategy3Block.position = originalPos[2].position;
                warning.SetTrigger("Warn");
            }
        }
    }
    /// <summary>
    /// Works like card 3, but it tries slots in the order 4, 3, 1, 2.
    /// </summary>
    public void StopFollowMouseStrategy4() // Correct
    {
        if(!s4Correct)
        { 
            follow = false;

           if(partnerNetworkDone)
            {
                // Each branch snaps the card exactly onto the slot. This exact position is what
                // lets the distance checks in the back methods find the card later.
                if (!slotsOccupied[3] && Vector2.Distance(strategy4Block.position, strategy4Slot.position) <= maxDistance)
                {
                    confettiS4.Play();
                    strategy4Block.position = strategy4Slot.position;
                    slotsOccupied[3] = true;
                    s4Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[2] && Vector2.Distance(strategy4Block.position, strategy3Slot.position) <= maxDistance)
                {
                    confettiS3.Play();
                    strategy4Block.position = strategy3Slot.position;
                    slotsOccupied[2] = true;
                    s4Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[0] && Vector2.Distance(strategy4Block.position, strategy1Slot.position) <= maxDistance)
                {
                    confettiS1.Play();
                    strategy4Block.position = strategy1Slot.position;
                    slotsOccupied[0] = true;
                    s4Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else if (!slotsOccupied[1] && Vector2.Distance(strategy4Block.position, strategy2Slot.position) <= maxDistance)
                {
                    confettiS2.Play();
                    strategy4Block.position = strategy2Slot.position;
                    slotsOccupied[1] = true;
                    s4Correct = true;
                    GameManager.instance.meters.LostResources(0.25f);
                }
                else
                    strategy4Block.position = originalPos[3].position;
            }
            else
            { 
                strategy4Block.position = originalPos[3].position;
                warning.SetTrigger("Warn");
            }
        }
    }
    /// <summary>
    /// A wrong card fills a slot without setting any correct flag and plays no confetti. While it
    /// stays there that slot is blocked, so the win needs it to be picked up again first.
    /// </summary>
    public void StopFollowMouseStrategy5() //Wrong
    {
        follow = false;
        
        // Wrong cards are gated like cards 2 to 4, so none can be placed before card 1.
        if(partnerNetworkDone)
        { 
            // Slots are tried in the order 1 to 4, with the first free one within maxDistance
            // winning.
            if(!slotsOccupied[0] && Vector2.Distance(strategy5Block.position, strategy1Slot.position) <= maxDistance)
            {
                strategy5Block.position = strategy1Slot.position;
                slotsOccupied[0] = true;
                // Card 5 costs 0.1 here, and Strategy5Back refunds the same amount.
                GameManager.instance.meters.LostResources(0.1f);
            }
            else if (!slotsOccupied[1] && Vector2.Distance(strategy5Block.position, strategy2Slot.position) <= maxDistance)
            {
                strategy5Block.position = strategy2Slot.position;
                slotsOccupied[1] = true;
                GameManager.instance.meters.LostResources(0.1f);
            }
            else if (!slotsOccupied[2] && Vector2.Distance(strategy5Block.position, strategy3Slot.position) <= maxDistance)
            {
                strategy5Block.position = strategy3Slot.position;
                slotsOccupied[2] = true;
                GameManager.instance.meters.LostResources(0.1f);
            }
            else if (!slotsOccupied[3] && Vector2.Distance(strategy5Block.position, strategy4Slot.position) <= maxDistance)
            {
                strategy5Block.position = strategy4Slot.position;
                slotsOccupied[3] = true;
                GameManager.instance.meters.LostResources(0.1f);
            }
            else
                strategy5Block.position = originalPos[4].position;
        }
        else
        { 
            strategy5Block.position = originalPos[4].position;
            warning.SetTrigger("Warn");
        }
    }
    /// <summary>
    /// Same as card 5, but each placement costs 0.6, which is the largest charge of any card.
    /// </summary>
    public void StopFollowMouseStrategy6() //Wrong
    { 
        follow = false;
         if(partnerNetworkDone)
        {
            if (!slotsOccupied[0] && Vector2.Distance(strategy6Block.position, strategy1Slot.position) <= maxDistance)
            {
                strategy6Block.position = strategy1Slot.position;
                slotsOccupied[0] = true;
                // Strategy6Back refunds this 0.6 when the card is lifted out, so placing card 6
                // and picking it up again leaves the meter unchanged.
                GameManager.instance.meters.LostResources(0.6f);
            }
            else if (!slotsOccupied[1] && Vector2.Distance(strategy6Block.position, strategy2Slot.position) <= maxDistance)
            {
                strategy6Block.position = strategy2Slot.position;
                slotsOccupied[1] = true;
                GameManager.instance.meters.LostResources(0.6f);
            }
            else if (!slotsOccupied[2] && Vector2.Distance(strategy6Block.position, strategy3Slot.position) <= maxDistance)
            {
                strategy6Block.position = strategy3Slot.position;
                slotsOccupied[2] = true;
                GameManager.instance.meters.LostResources(0.6f);
            }
            else if (!slotsOccupied[3] && Vector2.Distance(strategy6Block.position, strategy4Slot.position) <= maxDistance)
            {
                strategy6Block.position = strategy4Slot.position;
                slotsOccupied[3] = true;
                GameManager.instance.meters.LostResources(0.6f);
            }
            else
                strategy6Block.position = originalPos[5].position;
        }
        else
        { 
            strategy6Block.position = originalPos[5].position;
            warning.SetTrigger("Warn");
        }
    }
    /// <summary>
    /// Same as card 5, but each placement costs 0.15, which Strategy7Back refunds.
    /// </summary>
    public void StopFollowMouseStrategy7() // Wrong
    {
        follow = false;
        
        if(partnerNetworkDone)
        {
             if (!slotsOccupied[0] && Vector2.Distance(strategy7Block.position, strategy1Slot.position) <= maxDistance)
            {
                strategy7Block.position = strategy1Slot.position;
                slotsOccupied[0] = true;
                GameManager.instance.meters.LostResources(0.15f);
            }
            else if (!slotsOccupied[1] && Vector2.Distance(strategy7Block.position, strategy2Slot.position) <= maxDistance)
            {
                strategy7Block.position = strategy2Slot.position;
                slotsOccupied[1] = true;
                GameManager.instance.meters.LostResources(0.15f);
            }
            else if (!slotsOccupied[2] && Vector2.Distance(strategy7Block.position, strategy3Slot.position) <= maxDistance)
            {
                strategy7Block.position = strategy3Slot.position;
                slotsOccupied[2] = true;
                GameManager.instance.meters.LostResources(0.15f);
            }
            else if (!slotsOccupied[3] && Vector2.Distance(strategy7Block.position, strategy4Slot.position) <= maxDistance)
            {
                strategy7Block.position = strategy4Slot.position;
                slotsOccupied[3] = true;
                GameManager.instance.meters.LostResources(0.15f);
            }
            else
                strategy7Block.position = originalPos[6].position;
        }
        else
        { 
            strategy7Block.position = originalPos[6].position;
            warning.SetTrigger("Warn");
        }
    }
    /// <summary>
    /// Same as card 5, but each placement costs 0.07, which Strategy8Back refunds.
    /// </summary>
    public void StopFollowMouseStrategy8() // Wrong
    {
        follow = false;
       
        if(partnerNetworkDone)
        {
             if (!slotsOccupied[0] && Vector2.Distance(strategy8Block.position, strategy1Slot.position) <= maxDistance)
            {
                strategy8Block.position = strategy1Slot.position;
                slotsOccupied[0] = true;
                // For example, card 8 placed in slot 1 costs 0.07, and picking it up again frees
                // slot 1 and adds back 0.07 before the new drag starts.
                GameManager.instance.meters.LostResources(0.07f);
            }
            else if (!slotsOccupied[1] && Vector2.Distance(strategy8Block.position, strategy2Slot.position) <= maxDistance)
            {
                strategy8Block.position = strategy2Slot.position;
                slotsOccupied[1] = true;
                GameManager.instance.meters.LostResources(0.07f);
            }
            else if (!slotsOccupied[2] && Vector2.Distance(strategy8Block.position, strategy3Slot.position) <= maxDistance)
            {
                strategy8Block.position = strategy3Slot.position;
                slotsOccupied[2] = true;
                GameManager.instance.meters.LostResources(0.07f);
            }
            else if (!slotsOccupied[3] && Vector2.Distance(strategy8Block.position, strategy4Slot.position) <= maxDistance)
            {
                strategy8Block.position = strategy4Slot.position;
                slotsOccupied[3] = true;
                GameManager.instance.meters.LostResources(0.07f);
            }
            else
                strategy8Block.position = originalPos[7].position;
        } 
        else
        { 
            strategy8Block.position = originalPos[7].position;
            warning.SetTrigger("Warn");
        }
    }

    /// <summary>
    /// Finds which slot card 5 is in by its distance, sends the card home, frees that slot and
    /// refunds 0.1. It does nothing when the card is more than 1 unit from every slot.
    /// </summary>
    public void Strategy5Back()
    { 
        // The fixed threshold of 1 is separate from maxDistance. Slots are tested from 1 to 4, so
        // if the card is within 1 unit of two slots, the lower-numbered one is the slot that gets
        // freed.
        if(Vector2.Distance(strategy5Block.position, strategy1Slot.position) <= 1)
        {
            slotsOccupied[0] = false;
            strategy5Block.position = originalPos[4].position;
            GameManager.instance.meters.GainResources(0.1f);
        }
        else if (Vector2.Distance(strategy5Block.position, strategy2Slot.position) <= 1)
        {
            slotsOccupied[1] = false;
            strategy5Block.position = originalPos[4].position;
            GameManager.instance.meters.GainResources(0.1f);
        }
        else if (Vector2.Distance(strategy5Block.position, strategy3Slot.position) <= 1)
        {
            slotsOccupied[2] = false;
            strategy5Block.position = originalPos[4].position;
            GameManager.instance.meters.GainResources(0.1f);
        }
        else if (Vector2.Distance(strategy5Block.position, strategy4Slot.position) <= 1)
        {
            slotsOccupied[3] = false;
            strategy5Block.position = originalPos[4].position;
            GameManager.instance.meters.GainResources(0.1f);
        }
    }

    /// <summary>
    /// Same as Strategy5Back for card 6, freeing the slot the card is found in and refunding 0.6.
    /// </summary>
    public void Strategy6Back()
    {
        if (Vector2.Distance(strategy6Block.position, strategy1Slot.position) <= 1)
        {
            slotsOccupied[0] = false;
            strategy6Block.position = originalPos[5].position;
            GameManager.instance.meters.GainResources(0.6f);
        }
        else if (Vector2.Distance(strategy6Block.position, strategy2Slot.position) <= 1)
        {
            slotsOccupied[1] = false;
            strategy6Block.position = originalPos[5].position;
            GameManager.instance.meters.GainResources(0.6f);
        }
        else if (Vector2.Distance(strategy6Block.position, strategy3Slot.position) <= 1)
        {
            slotsOccupied[2] = false;
            strategy6Block.position = originalPos[5].position;
            GameManager.instance.meters.GainResources(0.6f);
        }
        else if (Vector2.Distance(strategy6Block.position, strategy4Slot.position) <= 1)
        {
            slotsOccupied[3] = false;
            strategy6Block.position = originalPos[5].position;
            GameManager.instance.meters.GainResources(0.6f);
        }
    }
    /// <summary>
    /// Same as Strategy5Back for card 7, freeing the slot the card is found in and refunding 0.15.
    /// </summary>
    public void Strategy7Back()
    {
        if (Vector2.Distance(strategy7Block.position, strategy1Slot.position) <= 1)
        {
            slotsOccupied[0] = false;
            strategy7Block.position = originalPos[6].position;
            GameManager.instance.meters.GainResources(0.15f);
        }
        else if (Vector2.Distance(strategy7Block.position, strategy2Slot.position) <= 1)
        {
            slotsOccupied[1] = false;
            strategy7Block.position = originalPos[6].position;
            GameManager.instance.meters.GainResources(0.15f);
        }
        else if (Vector2.Distance(strategy7Block.position, strategy3Slot.position) <= 1)
        {
            slotsOccupied[2] = false;
            strategy7Block.position = originalPos[6].position;
            GameManager.instance.meters.GainResources(0.15f);
        }
        else if (Vector2.Distance(strategy7Block.position, strategy4Slot.position) <= 1)
        {
            slotsOccupied[3] = false;
            strategy7Block.position = originalPos[6].position;
            GameManager.instance.meters.GainResources(0.15f);
        }
    }
    /// <summary>
    /// Same as Strategy5Back for card 8, freeing the slot the card is found in and refunding 0.07.
    /// </summary>
    public void Strategy8Back()
    {
        if (Vector2.Distance(strategy8Block.position, strategy1Slot.position) <= 1)
        {
            slotsOccupied[0] = false;
            strategy8Block.position = originalPos[7].position;
            GameManager.instance.meters.GainResources(0.07f);
        }
        else if (Vector2.Distance(strategy8Block.position, strategy2Slot.position) <= 1)
        {
            slotsOccupied[1] = false;
            strategy8Block.position = originalPos[7].position;
            GameManager.instance.meters.GainResources(0.07f);
        }
        else if (Vector2.Distance(strategy8Block.position, strategy3Slot.position) <= 1)
        {
            slotsOccupied[2] = false;
            strategy8Block.position = originalPos[7].position;
            GameManager.instance.meters.GainResources(0.07f);
        }
        else if (Vector2.Distance(strategy8Block.position, strategy4Slot.position) <= 1)
        {
            slotsOccupied[3] = false;
            strategy8Block.position = originalPos[7].position;
            GameManager.instance.meters.GainResources(0.07f);
        }
    }
}

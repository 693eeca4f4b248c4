/*
 * Runs a drag-and-drop sorting puzzle in which two motivator blocks and two barrier blocks are
 * dragged with the mouse onto four slots. A StartFollowMouse method records the held block and its
 * starting position and turns following on. Update then moves that block to the mouse each frame
 * and watches the four placement flags. The matching StopFollowMouse method measures the block's
 * distance to each slot and either snaps it in, sends it back with a health loss, or sends it back
 * with a warning. Both motivators must be placed before barriers are accepted, and placing all
 * four plays confetti and moves to the next section after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FactorsPuzzle : MonoBehaviour
{
    /// <summary>
    /// Block currently being dragged, shared by every Start and Stop method. It is null before the
    /// first drag and after ResetPositions.
    /// </summary>
    Transform currFactor;
    /// <summary>
    /// Position of the held block when it was picked up; every rejected drop returns the block
    /// here, so a Stop call must follow the Start call for the same block.
    /// </summary>
    Vector3 startPos;
    bool follow = false;
    [SerializeField] DialogueSystem ds;
    [SerializeField] NPC tutorialNPC6_2;
    /// <summary>
    /// Drop radius in world units: a block counts as on a slot when its 2D distance to the slot is
    /// at most this, e.g. 0.4 away with a radius of 0.5 counts.
    /// </summary>
    [SerializeField] float maxDistance;

    [Space]

    [SerializeField] Transform motivator1Block;
    [SerializeField] Transform motivator2Block;
    [SerializeField] Transform barrier1Block;
    [SerializeField] Transform barrier2Block;

    [Space]

    [SerializeField] Transform motivator1Slot;
    [SerializeField] Transform motivator2Slot;
    [SerializeField] Transform barrier1Slot;
    [SerializeField] Transform barrier2Slot;

    [Space]

    [SerializeField] Transform[] originalPos;
    [SerializeField] Transform[] blocks;

    [Space]

    [SerializeField] Animator warning;

    [Space]

    [SerializeField] ParticleSystem confettiM1;
    [SerializeField] ParticleSystem confettiM2;
    [SerializeField] ParticleSystem confettiB1;
    [SerializeField] ParticleSystem confettiB2;
    [SerializeField] ParticleSystem bigConfetti;

    /// <summary>
    /// Set when the block snaps into a slot; after that, the per-block Start method for that block
    /// ignores clicks, so a placed block stays put.
    /// </summary>
    private bool m1Correct = false;
    private bool m2Correct = false;
    private bool b1Correct = false;
    private bool b2Correct = false;

    /// <summary>
    /// Keeps the win sequence from starting again on later frames while all four flags stay true.
    /// </summary>
    private bool once = false;

    Vector2 mousePos;
    /// <summary>
    /// Gate for the barrier phase. Until it is set, barrier slots give a warning rather than a
    /// health loss; ResetPositions does not clear it.
    /// </summary>
    bool motivatorsDone = false;

    public void StartGame()
    {
        
    }

    private void Update()
    {
        if (follow && currFactor != null)
        {
            // Assigning the Vector3 result to a Vector2 drops z, so the dragged block is moved to
            // z = 0.
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currFactor.position = mousePos;
        }
        
        // The check runs every frame, but the flag is set first, so the tutorial dialogue opens
        // only once.
        if(!motivatorsDone && m1Correct && m2Correct)
        {
            motivatorsDone = true; 
            ds.OpenDialogue(tutorialNPC6_2);
            
        }
        if (!once && m1Correct && m2Correct && b1Correct && b2Correct)
        {
            once = true;
            bigConfetti.Play();
            StartCoroutine(GameWon());
        }
    }

    /// <summary>
    /// Waits three seconds of scaled time so the big confetti plays before the section changes.
    /// </summary>
    IEnumerator GameWon()
    {
        yield return new WaitForSeconds(3);

        GameManager.instance.NextSection();
    }

    /// <summary>
    /// Returns every block to its paired original transform and clears the placement flags and any
    /// drag in progress.
    /// </summary>
    public void ResetPositions()
    {
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i].position = originalPos[i].position;
        }
        m1Correct = false;
        m2Correct= false;
        b1Correct= false;
        b2Correct= false;
        follow = false;
        currFactor = null;
    }

    /// <summary>
    /// Unlike the per-block versions, this accepts any transform and does not check whether it is
    /// already placed.
    /// </summary>
    public void StartFollowMouse(Transform factor)
    {
        startPos = factor.position;
        currFactor = factor;
        follow = true;
    }

    public void StartFollowMouseMotivator1()
    {
        if (!m1Correct)
        {
            startPos = motivator1Block.position;
            currFactor = motivator1Block;
            follow = true;
        }
    }

    public void StartFollowMouseMotivator2()
    {
        if (!m2Correct)
        {
            startPos = motivator2Block.position;
            currFactor = motivator2Block;
            follow = true;
        }
    }

    public void StartFollowMouseBarrier1()
    {
        if (!b1Correct)
        {
            startPos = barrier1Block.position;
            currFactor = barrier1Block;
            follow = true;
        }
    }

    public void StartFollowMouseBarrier2()
    {
        if (!b2Correct)
        {
            startPos = barrier2Block.position;
            currFactor = barrier2Block;
            follow = true;
        }
    }

    /// <summary>
    /// Drop handler for the generic drag; it never snaps a block. Slots are tested in a fixed order
    /// and the first one in range wins, not the nearest. A motivator slot always costs 0.2 health,
    /// and a barrier slot costs health only once motivators are done, otherwise it warns.
    /// </summary>
    public void StopFollowMouse()
    {
        follow = false;

        if(Vector2.Distance(currFactor.position, motivator1Slot.position)<= maxDistance)
        {
            currFactor.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else if (Vector2.Distance(currFactor.position, motivator2Slot.position) <= maxDistance)
        {
            currFactor.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else if (Vector2.Distance(currFactor.position, barrier1Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                currFactor.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                currFactor.position = startPos;
            }
        }
        else if (Vector2.Distance(currFactor.position, barrier2Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                currFactor.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                currFactor.position = startPos;
            }
        }
        else
        {
            currFactor.position = startPos;
        }
    }

    /// <summary>
    /// Motivator drop: a free motivator slot in range accepts the block. A barrier slot rejects it,
    /// warning before the barrier phase and costing 0.2 health after it. Anywhere else simply
    /// returns it.
    /// </summary>
    public void StopFollowMouseMotivator1()
    {
        follow = false;

        // Either motivator slot that the other motivator does not fill counts as correct for a
        // motivator, so the pair can be placed in either order.
        if (Vector2.Distance(motivator1Block.position, motivator1Slot.position) <= maxDistance && motivator2Block.position != motivator1Slot.position)
        {
            // Snapping to the slot's exact position is what the occupancy test in
            // StopFollowMouseMotivator2 compares against.
            motivator1Block.position = motivator1Slot.position;
            m1Correct = true;
            confettiM1.Play();
        }
        else if (Vector2.Distance(motivator1Block.position, motivator2Slot.position) <= maxDistance && motivator2Block.position != motivator2Slot.position)
        {
            motivator1Block.position = motivator2Slot.position;
            m1Correct = true;
            confettiM1.Play();
        }
        else if (Vector2.Distance(motivator1Block.position, barrier1Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                motivator1Block.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                motivator1Block.position = startPos;
            }
        }
        else if (Vector2.Distance(motivator1Block.position, barrier2Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                motivator1Block.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                motivator1Block.position = startPos;
            }
        }
        else
        {
            motivator1Block.position = startPos;
        }
    }
    /// <summary>
    /// Mirror of StopFollowMouseMotivator1, testing its own slot before the other motivator slot.
    /// </summary>
    public void StopFollowMouseMotivator2()
    {
        follow = false;

        // Rejects this slot if motivator 1 has already been snapped onto it.
        if (Vector2.Distance(motivator2Block.position, motivator2Slot.position) <= maxDistance && motivator1Block.position != motivator2Slot.position)
        {
            motivator2Block.position = motivator2Slot.position;
            m2Correct = true;
            confettiM2.Play();
        }
        else if (Vector2.Distance(motivator2Block.position, motivator1Slot.position) <= maxDistance && motivator1Block.position != motivator1Slot.position)
        {
            motivator2Block.position = motivator1Slot.position;
            m2Correct = true;
            confettiM2.Play();
        }
        else if (Vector2.Distance(motivator2Block.position, barrier1Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                motivator2Block.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                motivator2Block.position = startPos;
            }
        }
        else if (Vector2.Distance(motivator2Block.position, barrier2Slot.position) <= maxDistance)
        {
            if (motivatorsDone)
            {
                motivator2Block.position = startPos;
                GameManager.instance.meters.LostHealth(0.2f);
            }
            else
            {
                warning.SetTrigger("Warn");
                motivator2Block.position = startPos;
            }
        }
        else
        {
            motivator2Block.position = startPos;
        }
    }
    /// <summary>
    /// Barrier drop: a free barrier slot accepts the block only after both motivators are placed,
    /// otherwise it warns and returns it. A motivator slot costs 0.2 health in either phase.
    /// </summary>
    public void StopFollowMouseBarrier1()
    {
        follow = false;

        if (Vector2.Distance(barrier1Block.position, barrier1Slot.position) <= maxDistance && barrier2Block.position != barrier1Slot.position)
        {
            // Without this check, barriers could be completed before the motivators and the
            // dialogue order would be skipped.
            if (motivatorsDone)
            {
                barrier1Block.position = barrier1Slot.position;
                b1Correct = true;
                confettiB1.Play();
            }
            else
            {
                warning.SetTrigger("Warn");
                barrier1Block.position = startPos;
            }
        }
        else if (Vector2.Distance(barrier1Block.position, barrier2Slot.position) <= maxDistance && barrier2Block.position != barrier2Slot.position)
        {
            if (motivatorsDone)
            {
                barrier1Block.position = barrier2Slot.position;
                b1Correct= true;
                confettiB1.Play();
            }
            else
            {
                warning.SetTrigger("Warn");
                barrier1Block.position = startPos;
            }
        }

        else if (Vector2.Distance(barrier1Block.position, motivator1Slot.position) <= maxDistance)
        {
            // Dropping a barrier on a motivator slot is always penalised, even before the
            // motivators are done.
            barrier1Block.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else if (Vector2.Distance(barrier1Block.position, motivator2Slot.position) <= maxDistance)
        {
            barrier1Block.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else
        {
            barrier1Block.position = startPos;
        }
    }
    /// <summary>
    /// Mirror of StopFollowMouseBarrier1, testing barrier2Slot first and treating a slot held by
    /// barrier 1 as taken.
    /// </summary>
    public void StopFollowMouseBarrier2()
    {
        follow = false;

        if (Vector2.Distance(barrier2Block.position, barrier2Slot.position) <= maxDistance && barrier1Block.position != barrier2Slot.position)
        {
            if (motivatorsDone)
            {
                barrier2Block.position = barrier2Slot.position;
                b2Correct = true;
                confettiB2.Play();
            }
            else
            {
                warning.SetTrigger("Warn");
                barrier2Block.position = startPos;
            }
        }
        else if (Vector2.Distance(barrier2Block.position, barrier1Slot.position) <= maxDistance && barrier1Block.position != barrier1Slot.position)
        {
            if (motivatorsDone)
            {
                // With both barrier slots accepting either barrier, barriers can be placed in any
                // order, as with the motivators.
                barrier2Block.position = barrier1Slot.position;
                b2Correct = true;
                confettiB2.Play();
            }
            else
            {
                warning.SetTrigger("Warn");
                barrier2Block.position = startPos;
            }
        }

        else if (Vector2.Distance(barrier2Block.position, motivator1Slot.position) <= maxDistance)
        {
            barrier2Block.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else if (Vector2.Distance(barrier2Block.position, motivator2Slot.position) <= maxDistance)
        {
            barrier2Block.position = startPos;
            GameManager.instance.meters.LostHealth(0.2f);
        }
        else
        {
            // Released away from every slot, the block just returns to where it was picked up,
            // with no penalty or warning.
            barrier2Block.position = startPos;
        }
    }
}

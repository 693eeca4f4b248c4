/*
 * Runs a drag-and-drop matching puzzle with four blocks. While a block is held it follows the
 * mouse; when it is dropped within maxDistance of a slot, it either snaps into its matching slot,
 * returns with a warning, or returns and costs 0.2 health. Each block has a
 * StartFollowMouseSupportN / StopFollowMouseSupportN pair that expects to be called in that order,
 * and all pairs share startPos, currSupport and follow, so only one drag can be in progress. Block
 * 1 has to be placed first: until then, drops on slots 2 to 4 only warn, and once it is placed
 * Update opens a dialogue. When all four blocks are placed, Update plays confetti and advances the
 * game after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SupportsPuzzle : MonoBehaviour
{
    /// <summary>
    /// Block being dragged. Update moves it only while follow is also true; ResetPositions sets it
    /// back to null.
    /// </summary>
    Transform currSupport;
    /// <summary>
    /// Position captured when a drag starts. Every drop that is not a correct placement puts the
    /// block back here, so a Stop call relies on the matching Start call having run first.
    /// </summary>
    Vector3 startPos;

    bool follow;

    [SerializeField] DialogueSystem ds;
    [SerializeField] NPC tutorialNPC8_2;

    /// <summary>
    /// Drop radius in world units. Distances are taken as Vector2, so z differences are ignored.
    /// </summary>
    [SerializeField] float maxDistance;

    [Space]
    [SerializeField] Transform support1Block;
    [SerializeField] Transform support2Block;
    [SerializeField] Transform support3Block;
    [SerializeField] Transform support4Block;
    
    [Space]
    [SerializeField] Transform support1Slot;
    [SerializeField] Transform support2Slot;
    [SerializeField] Transform support3Slot;
    [SerializeField] Transform support4Slot;

    [Space]
    [SerializeField] Transform[] originalPos;
    [SerializeField] Transform[] blocks;

    [Space]
    [SerializeField] Animator warning;

    [Space]
    [SerializeField] ParticleSystem confettiS1;
    [SerializeField] ParticleSystem confettiS2;
    [SerializeField] ParticleSystem confettiS3;
    [SerializeField] ParticleSystem confettiS4;
    [SerializeField] ParticleSystem bigConfetti;

    /// <summary>
    /// Set only when a block lands in its own slot. Once a flag is set, that block's
    /// StartFollowMouseSupportN returns early, which locks the block in place until ResetPositions.
    /// </summary>
    bool s1Correct;
    bool s2Correct;
    bool s3Correct;
    bool s4Correct;

    /// <summary>
    /// Becomes true in the Update after s1Correct is first set. It decides whether wrong drops on
    /// slots 2 to 4 cost health or only warn, and whether blocks 2 to 4 may enter even their own
    /// slots.
    /// </summary>
    bool providersDone;

    /// <summary>
    /// Keeps the win sequence from starting again on later frames. Nothing in this class clears it,
    /// and ResetPositions leaves it and providersDone untouched.
    /// </summary>
    bool once;

    /// <summary>
    /// Stored as Vector2, so the z from ScreenToWorldPoint is dropped and a dragged block is placed
    /// at z = 0.
    /// </summary>
    Vector2 mousePos;


    public void StartGame()
    {
        
    }

    private void Update()
    {
        // Polls every frame rather than using drag events, so the block trails the cursor until a
        // Stop method clears follow.
        if(follow && currSupport != null)
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            currSupport.position = mousePos;
        }

        // Runs one frame after block 1 is placed and opens the tutorial dialogue exactly once,
        // because providersDone never goes back to false here.
        if(!providersDone && s1Correct)
        {
            providersDone = true;
            ds.OpenDialogue(tutorialNPC8_2);
        }

        // All four flags must be true in the same frame. Confetti starts immediately and the
        // section change waits on the coroutine.
        if(!once && s1Correct && s2Correct && s3Correct && s4Correct)
        {
            once = true;
            bigConfetti.Play();
            StartCoroutine(GameWon());
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so a time scale of 0 would hold the section change.
    /// </summary>
    IEnumerator GameWon()
    {
        yield return new WaitForSeconds(3);

        GameManager.instance.NextSection();
    }

    /// <summary>
    /// Returns every block to its home and clears the placement flags and any drag in progress, so
    /// a block that was locked can be picked up again.
    /// </summary>
    public void ResetPositions()
    {
        for (int i = 0; i < blocks.Length; i++)
        {
            blocks[i].position = originalPos[i].position;

        }

        s1Correct = false;
        s2Correct = false;
        s3Correct = false;
        s4Correct = false;

        follow = false;
        currSupport = null;
    }

    /// <summary>
    /// Unlike the numbered variants, this does not check a placement flag, so it will pick up a
    /// block that is already placed.
    /// </summary>
    public void StartFollowMouse(Transform support)
    {
        startPos = support.position;
        currSupport = support;
        follow = true;
    }

    /// <summary>
    /// Refuses to pick up block 1 once it is placed. Blocks 2 to 4 follow the same pattern with
    /// their own flags.
    /// </summary>
    public void StartFollowMouseSupport1()
    {
        if(s1Correct) { return; }

        startPos = support1Block.position;
        currSupport = support1Block;
        follow = true;
    }

    public void StartFollowMouseSupport2()
    {
        if (s2Correct) { return; }

        startPos = support2Block.position;
        currSupport = support2Block;
        follow = true;
    }

    public void StartFollowMouseSupport3()
    {
        if (s3Correct) { return; }

        startPos = support3Block.position;
        currSupport = support3Block;
        follow = true;
    }

    public void StartFollowMouseSupport4()
    {
        if (s4Correct) { return; }

        startPos = support4Block.position;
        currSupport = support4Block;
        follow = true;
    }

    /// <summary>
    /// Generic drop, paired with StartFollowMouse. No slot counts as correct here. Slot 1 always
    /// costs 0.2 health; slots 2 to 4 cost health after providersDone and only warn before it.
    /// Slots are tested in the order 1, 2, 3, 4, so if two slots lie within maxDistance of the drop
    /// point, the first match wins.
    /// </summary>
    public void StopFollowMouse()
    {
        follow = false;

        // Passing Vector3 values to Vector2.Distance converts them implicitly and drops z.
        if (Vector2.Distance(currSupport.position, support1Slot.position) <= maxDistance)
        {
            currSupport.position = startPos;
            GameManager.instance.meters.LostHealth(.2f);
            return;
        }

        if (Vector2.Distance(currSupport.position, support2Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                currSupport.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                // A warning returns the block without any health loss. For example, with
                // maxDistance 0.5, dropping block 3 at 0.3 from slot 2 before block 1 is placed
                // just warns and sends the block back.
                warning.SetTrigger("Warn");
                currSupport.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(currSupport.position, support3Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                currSupport.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                currSupport.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(currSupport.position, support4Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                currSupport.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                currSupport.position = startPos;
                return;
            }
        }

        // Dropped away from every slot: the block goes back with no penalty and no warning.
        currSupport.position = startPos;
    }
    
    /// <summary>
    /// Block 1 belongs in slot 1 and is accepted there whatever providersDone is. On success it is
    /// snapped exactly onto the slot rather than left where it was released.
    /// </summary>
    public void StopFollowMouseSupport1()
    {
        follow = false;

        if (Vector2.Distance(support1Block.position, support1Slot.position) <= maxDistance)
        {
            confettiS1.Play();

            support1Block.position = support1Slot.position;
            s1Correct = true;
            return;
        }

        // Wrong slot before block 1 is placed: warn only. After it is placed, the same drop costs
        // health. This branch runs only while block 1 is unplaced, so in practice it only warns.
        if (Vector2.Distance(support1Block.position, support2Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support1Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support1Block.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(support1Block.position, support3Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support1Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support1Block.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(support1Block.position, support4Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support1Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support1Block.position = startPos;
                return;
            }
        }

        support1Block.position = startPos;
    }
    /// <summary>
    /// Block 2 belongs in slot 2, but even that slot is refused with a warning until providersDone
    /// is set, which forces block 1 to be placed first.
    /// </summary>
    public void StopFollowMouseSupport2()
    {
        follow = false;

        if (Vector2.Distance(support2Block.position, support2Slot.position) <= maxDistance)
        {
            if(providersDone)
            {
                confettiS2.Play();

                support2Block.position = support2Slot.position;
                s2Correct = true;
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support2Block.position = startPos;
                return;
            }   
        }

        // Slot 1 is block 1's slot, so dropping another block there always costs health, whatever
        // the providersDone state.
        if (Vector2.Distance(support2Block.position, support1Slot.position) <= maxDistance)
        {
            support2Block.position = startPos;
            GameManager.instance.meters.LostHealth(.2f);
            return;
        }

        if (Vector2.Distance(support2Block.position, support3Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support2Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support2Block.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(support2Block.position, support4Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support2Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support2Block.position = startPos;
                return;
            }
        }

        support2Block.position = startPos;
    }
    /// <summary>
    /// Block 3 tests its own slot first, then slots 4, 1 and 2. The order only matters when several
    /// slots lie within maxDistance of the drop point.
    /// </summary>
    public void StopFollowMouseSupport3()
    {
        follow = false;

        if (Vector2.Distance(support3Block.position, support3Slot.position) <= maxDistance)
        {
            if(providersDone)
            {
                confettiS3.Play();

                support3Block.position = support3Slot.position;
                s3Correct = true;
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support3Block.position = startPos;
                return;
            }         
        }

        if (Vector2.Distance(support3Block.position, support4Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support3Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support3Block.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(support3Block.position, support1Slot.position) <= maxDistance)
        {
            support3Block.position = startPos;
            GameManager.instance.meters.LostHealth(.2f);
            return;
        }

        if (Vector2.Distance(support3Block.position, support2Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support3Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support3Block.position = startPos;
                return;
            }
        }

        support3Block.position = startPos;
    }
    /// <summary>
    /// Block 4 follows the same rules as block 3: its own slot is accepted only after
    /// providersDone, slot 1 always costs health, and the other slots warn or cost health.
    /// </summary>
    public void StopFollowMouseSupport4()
    {
        follow = false;

        if (Vector2.Distance(support4Block.position, support4Slot.position) <= maxDistance)
        {
            if(providersDone)
            {
                confettiS4.Play();

                support4Block.position = support4Slot.position;
                s4Correct = true;

                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support4Block.position = startPos;
                return;
            }         
        }

        if (Vector2.Distance(support4Block.position, support3Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support4Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support4Block.position = startPos;
                return;
            }
        }

        if (Vector2.Distance(support4Block.position, support1Slot.position) <= maxDistance)
        {
            support4Block.position = startPos;
            GameManager.instance.meters.LostHealth(.2f);
            return;
        }

        if (Vector2.Distance(support4Block.position, support2Slot.position) <= maxDistance)
        {
            if (providersDone)
            {
                support4Block.position = startPos;
                GameManager.instance.meters.LostHealth(.2f);
                return;
            }
            else
            {
                warning.SetTrigger("Warn");
                support4Block.position = startPos;
                return;
            }
        }

        // Released away from every slot, so the block returns to where this drag began.
        support4Block.position = startPos;
    }
}

/*
 * Plays the scene's animations one per call, in array order, by setting each animator's Play
 * trigger; later calls do nothing.
 */
using UnityEngine;

public class AnimationTriggers : MonoBehaviour
{
    // the scene's animations, played in this order
    [SerializeField] private Animator[] animations;

    private int nextAnimation = 0;

    public void TriggerAnimation()
    {
        if (nextAnimation < animations.Length)
        {
            animations[nextAnimation].SetTrigger("Play");
            nextAnimation++;
        }
    }
}

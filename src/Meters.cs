/*
 * Holds two meters as public floats, which callers lower or raise by a given amount with plain
 * addition or subtraction.
 */
using UnityEngine;

/// <summary>
/// Health and resources, each full at 1.
/// </summary>
public class Meters : MonoBehaviour
{
    public float health = 1f;
    public float resources = 1f;

    public void LostHealth(float amount)
    {
        health -= amount;
    }

    public void LostResources(float amount)
    {
        // A negative amount raises resources instead.
        resources -= amount;
    }

    public void GainResources(float amount)
    {
        resources += amount;
    }
}

/*
 * Walks the player along the points given by SetPath, moving speed units a second each frame
 * toward the first, unless it is interacting.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField] private float speed;

    public bool isInteracting { get; private set; }

    // world points from Pathfinding, walked in order
    private List<Vector3> path = new List<Vector3>();

    private void Update()
    {
        // no walking while talking or solving a puzzle
        if (isInteracting || path.Count == 0)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, path[0], speed * Time.deltaTime);

        // MoveTowards returns the point itself once it is within one step, so this equality holds
        // and the next point becomes the target.
        if (transform.position == path[0])
        {
            path.RemoveAt(0);
        }
    }

    public void SetInteracting(bool interacting)
    {
        isInteracting = interacting;
    }

    public void SetPath(List<Vector3> newPath)
    {
        path = newPath;
    }
}

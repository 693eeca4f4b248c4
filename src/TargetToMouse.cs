/*
 * On a left click while the player is not interacting, moves this object to the clicked world
 * point and requests a path from the player to it, with both points given relative to the
 * pathfinder's transform.
 */
using UnityEngine;

public class TargetToMouse : MonoBehaviour
{
    public Player player;
    public LayerMask hitLayers;

    public Pathfinding pathfinder;

    public DialogueSystem ds;

    private void Update()
    {
        CheckTarget();
    }

    public void CheckTarget()
    {
        if (!player.isInteracting && Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // A 3D ray of up to 100 units against the UI layer; a hit cancels the move.
            if (!Physics.Raycast(ray, out hit, 100, LayerMask.GetMask("UI")))
            {
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                transform.position = pos;

                pathfinder.FindPath(player.transform.position - pathfinder.transform.position,
                    transform.position - pathfinder.transform.position);
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* over a grid of width by height cells anchored at this object: cell (x, y) has its centre at
/// position + (x, y) * cellSize. A cell is blocked where a collider of the obstacle layer lies.
/// </summary>
public class Pathfinding : MonoBehaviour
{
    [SerializeField] private Player player;

    [SerializeField] private int width;
    [SerializeField] private int height;
    [SerializeField] private float cellSize = 1f;
    [SerializeField] private LayerMask obstacleLayer;

    // cell steps indexed by Direction
    private static readonly int[,] steps = { { 0, 1 }, { 0, -1 }, { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, 1 }, { 1, -1 }, { -1, -1 } };

    /// <summary>
    /// Both points are relative to this object. The path found goes to the player; where there is
    /// none, the player is given an empty one and stays.
    /// </summary>
    public void FindPath(Vector3 start, Vector3 target)
    {
        int startX = Mathf.RoundToInt(start.x / cellSize), startY = Mathf.RoundToInt(start.y / cellSize);
        int targetX = Mathf.RoundToInt(target.x / cellSize), targetY = Mathf.RoundToInt(target.y / cellSize);
        List<Vector3> path = new List<Vector3>();

        if (Walkable(startX, startY) && Walkable(targetX, targetY))
        {
            // cells are keyed by x + y * width; costs are 10 a straight step and 14 a diagonal one
            int startCell = startX + startY * width, targetCell = targetX + targetY * width;
            Dictionary<int, int> cost = new Dictionary<int, int> { { startCell, 0 } };
            Dictionary<int, int> cameFrom = new Dictionary<int, int>();
            List<int> open = new List<int> { startCell };

            while (open.Count > 0)
            {
                int current = open[0];
                foreach (int cell in open)
                {
                    if (cost[cell] + Estimate(cell, targetCell) < cost[current] + Estimate(current, targetCell))
                    {
                        current = cell;
                    }
                }
                open.Remove(current);

                if (current == targetCell)
                {
                    for (int cell = targetCell; cell != startCell; cell = cameFrom[cell])
                    {
                        path.Insert(0, CellToWorld(cell % width, cell / width));
                    }
                    break;
                }

                int x = current % width, y = current / width;
                foreach (Direction direction in System.Enum.GetValues(typeof(Direction)))
                {
                    int nextX = x + steps[(int)direction, 0], nextY = y + steps[(int)direction, 1];
                    bool diagonal = direction >= Direction.NE;

                    // a diagonal step may not cut the corner of a blocked cell
                    if (!Walkable(nextX, nextY) || diagonal && (!Walkable(nextX, y) || !Walkable(x, nextY)))
                    {
                        continue;
                    }

                    int next = nextX + nextY * width, nextCost = cost[current] + (diagonal ? 14 : 10);
                    if (!cost.ContainsKey(next) || nextCost < cost[next])
                    {
                        cost[next] = nextCost;
                        cameFrom[next] = current;
                        if (!open.Contains(next))
                        {
                            open.Add(next);
                        }
                    }
                }
            }
        }

        player.SetPath(path);
    }

    // the cost of the shortest way between two cells, were nothing in the way
    private int Estimate(int from, int to)
    {
        int dx = Mathf.Abs(from % width - to % width), dy = Mathf.Abs(from / width - to / width);
        return 10 * Mathf.Max(dx, dy) + 4 * Mathf.Min(dx, dy);
    }

    private bool Walkable(int x, int y)
    {
        if (x < 0 || y < 0 || x >= width || y >= height)
        {
            return false;
        }

        // a ray through the cell's centre, from in front of the scene
        Vector3 centre = CellToWorld(x, y);
        RaycastHit hit;
        return !Physics.Raycast(new Ray(new Vector3(centre.x, centre.y, -50), Vector3.forward), out hit, 100, obstacleLayer);
    }

    private Vector3 CellToWorld(int x, int y)
    {
        return transform.position + new Vector3(x * cellSize, y * cellSize, 0);
    }
}

/*
 * Rebuilds the tile graph from the scene's own positions and compares Two_Point_Target with
 * breadth-first step counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The kingdom map's grid: the cell distance the map counts with is the number of steps between neighbouring tiles,
// the tiles one spacing (7.79) apart where the scene lays them.
public class KindomSceneMgrTests
{
    [Fact]
    public void TheCellDistanceIsTheStepCountBetweenNeighbouringTiles()
    {
        KindomSceneMgr map = new GameObject("kingdom").AddComponent<KindomSceneMgr>();
        try
        {
            // The two start cells differ by one in x, so both parities of x are covered.
            foreach ((int x, int y) from in new[] { (6, 6), (7, 6) })
            {
                var steps = new Dictionary<(int x, int y), int> { { from, 0 } };
                var queue = new Queue<(int x, int y)>(steps.Keys);
                while (queue.Count > 0)
                {
                    var a = queue.Dequeue();
                    for (int x = a.x - 1; x <= a.x + 1; x++)
                        for (int y = a.y - 1; y <= a.y + 1; y++)
                            if (x >= 0 && y >= 0 && x < 14 && y < 14 && !steps.ContainsKey((x, y))
                                && Mathf.Abs(Vector3.Distance(map.GetLandPositionByXY(a.x, a.y), map.GetLandPositionByXY(x, y)) - 7.79f) < 0.01f)
                            {
                                steps[(x, y)] = steps[a] + 1;
                                queue.Enqueue((x, y));
                            }
                }
                // Every cell of the 14 by 14 grid is reached, so the graph is connected.
                Assert.Equal(14 * 14, steps.Count);
                // Exactly six neighbours sit one step away, as on a hexagonal grid.
                Assert.Equal(6, new List<int>(steps.Values).FindAll(s => s == 1).Count);
                foreach (var cell in steps)
                    if (Mathf.Abs(cell.Key.x - from.x) <= 4 && Mathf.Abs(cell.Key.y - from.y) <= 4)
                        Assert.Equal(cell.Value, UnityEngineExtends.Two_Point_Target(from.x, from.y, cell.Key.x, cell.Key.y));
            }
        }
        finally
        {
            // Runs even when an assertion fails, so the next test starts from a reset PlayerLoop.
            PlayerLoop.Reset();
        }
    }
}

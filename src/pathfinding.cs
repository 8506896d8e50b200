using System.Collections.Generic;

/// <summary>
/// Shortest walk over the board for the pathfinding movement mode: a breadth-first search from
/// start through the cells that gameModel.moveConverter reaches and that can hold a piece.
/// </summary>
public class pathfinding {
    static readonly genericMovement.Direction[] directions = {
        genericMovement.Direction.Left, genericMovement.Direction.Right, genericMovement.Direction.In, genericMovement.Direction.Out
    };

    /// <summary>
    /// The path from start to target, start first; the start alone when target can't be reached.
    /// </summary>
    public List<mapV3Pos> StartBakeAllFloorToMapV3Pos(mapV3Pos start, mapV3Pos target) {
        Dictionary<mapV3Pos, mapV3Pos> cameFrom = new Dictionary<mapV3Pos, mapV3Pos>();
        Queue<mapV3Pos> open = new Queue<mapV3Pos>();
        cameFrom[start] = start;
        open.Enqueue(start);
        while (open.Count > 0) {
            mapV3Pos cur = open.Dequeue();
            if (cur == target) {
                List<mapV3Pos> path = new List<mapV3Pos>();
                for (; cur != start; cur = cameFrom[cur]) {
                    path.Insert(0, cur);
                }
                path.Insert(0, start);
                return path;
            }
            foreach (genericMovement.Direction dir in directions) {
                mapV3Pos next = SingletonMonoBehavior<gameModel>.instance.moveConverter(cur, dir);
                if (!cameFrom.ContainsKey(next) && SingletonMonoBehavior<gameModel>.instance.InquireThisBlockCanSpawnSomething(next)) {
                    cameFrom[next] = cur;
                    open.Enqueue(next);
                }
            }
        }
        return new List<mapV3Pos> { start };
    }
}

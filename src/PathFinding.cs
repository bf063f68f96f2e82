using UnityEngine;

[System.Serializable]
public class PathFinding : MonoBehaviour
{
    // 1 when the path is for an enemy squad (enemies walk faster in forests)
    public int isEnemy;

    // the path found: the cells after the start, up to and including the goal
    public int[] finalPath = new int[252];

    // the number of cells in the path
    public int finalPathSize;

    // the village, city and castle tiles
    public int[] cities;

    // the number of them
    public int numCities;

    // the gui script
    private EditorGUIScript gui;

    // the path grid: three cells a tile
    private int gridX = 84;
    private int gridZ = 48;
    /// <summary>
    /// 84 × 48 cells.
    /// </summary>
    private int gridSize = 4032;

    // the room a squad has for its path
    private int maxPath = 252;

    // the speed of each cell for friendly and for enemy squads
    private float[] walkability;
    private float[] enemyWalkability;

    // the search data
    private float[] cost;
    private int[] parent;
    private int[] closed;
    private int[] heapCell;
    private float[] heapScore;
    private int heapCount;
    private int[] backPath;

    // the neighbour steps
    private int[] stepX = new int[] { 1, -1, 0, 0, 1, 1, -1, -1 };
    private int[] stepZ = new int[] { 0, 0, 1, -1, 1, -1, 1, -1 };
    /// <summary>
    /// Diagonal steps cost √2.
    /// </summary>
    private float[] stepCost = new float[] { 1, 1, 1, 1, 1.414f, 1.414f, 1.414f, 1.414f };

    public virtual void Start()
    {
        gui = (EditorGUIScript)GetComponent(typeof(EditorGUIScript));
    }

    // rates the speed of every cell as GetTerrainSpeedUnderSquad does
    public virtual void Initializewalkability()
    {
        int c;
        int t;
        int corner;
        float x;
        float z;
        float tileSpeed;
        float enemyTileSpeed;
        float cornerSpeed;
        float enemyCornerSpeed;

        walkability = new float[gridSize];
        enemyWalkability = new float[gridSize];
        for (c = 0; c < gridSize; c++)
        {
            // the point a squad stands on in the cell
            x = (c % gridX) / 3f - 12.85f;
            z = 7.86f - (c / gridX) / 3f;

            // the tile under it
            tileSpeed = 1;
            enemyTileSpeed = 1;
            t = gui.tileData[(int)(13 + Mathf.Floor(x) + (7 - Mathf.Floor(z)) * gui.tilesX)];
            if (t == 2)
            {
                tileSpeed = 0.5f;
                enemyTileSpeed = 0.7f;
            }
            else if (t == 6)
                tileSpeed = enemyTileSpeed = 0.25f;
            else if (t == 3 || t == 4 || t == 7)
                tileSpeed = enemyTileSpeed = 0.1f;

            // the corner under it
            cornerSpeed = 0;
            enemyCornerSpeed = 0;
            corner = gui.cornerData[(int)(Mathf.Floor(26 + x * 2) + Mathf.Floor(16 - z * 2) * 56)];
            if (corner == 0 || corner == 1)
                cornerSpeed = enemyCornerSpeed = 1;
            else if (corner == 2)
            {
                cornerSpeed = 0.5f;
                enemyCornerSpeed = 0.7f;
            }
            else if (corner == 5)
                cornerSpeed = enemyCornerSpeed = 0.25f;
            else if (corner == 3 || corner == 4 || corner == 6)
                cornerSpeed = enemyCornerSpeed = 0.1f;

            // The faster of tile and corner wins. An unknown corner code leaves 0, so the tile
            // speed stands; an unknown tile code leaves 1. Every speed is at least 0.1, so the
            // division in FindPath never meets zero.
            if (cornerSpeed > tileSpeed)
                tileSpeed = cornerSpeed;
            if (enemyCornerSpeed > enemyTileSpeed)
                enemyTileSpeed = enemyCornerSpeed;
            walkability[c] = tileSpeed;
            enemyWalkability[c] = enemyTileSpeed;
        }
    }

    // collects the villages, cities and castles
    public virtual void CountCities()
    {
        int i;
        int t;

        numCities = 0;
        cities = new int[gui.tileData.Length];
        for (i = 0; i < gui.tileData.Length; i++)
        {
            t = gui.tileData[i];
            if (t == 8 || t == 9 || t == 10)
                cities[numCities++] = i;
        }
    }

    // A* from cell start to cell goal: 1 with finalPath filled, -1 when there is no path
    public virtual int FindPath(int start, int goal)
    {
        int c;
        int n;
        int k;
        int cx;
        int cz;
        int nx;
        int nz;
        int size;
        float[] speed;
        float newCost;

        finalPathSize = 0;
        if (start < 0 || start >= gridSize || goal < 0 || goal >= gridSize)
            return -1;
        if (cost == null)
        {
            cost = new float[gridSize];
            parent = new int[gridSize];
            closed = new int[gridSize];
            // Cells are pushed again each time their cost improves, and stale entries are skipped
            // when popped. Each closed cell pushes at most 8 entries, plus one for the start.
            heapCell = new int[gridSize * 8 + 1];
            heapScore = new float[gridSize * 8 + 1];
            backPath = new int[gridSize];
        }
        if (start == goal)
        {
            // already there: the goal cell alone
            finalPath[0] = goal;
            finalPathSize = 1;
            return 1;
        }

        speed = walkability;
        if (isEnemy == 1)
            speed = enemyWalkability;

        for (c = 0; c < gridSize; c++)
        {
            // -1 marks a cell not yet reached.
            cost[c] = -1;
            parent[c] = -1;
            closed[c] = 0;
        }
        heapCount = 0;
        cost[start] = 0;
        HeapPush(start, Estimate(start, goal));

        while (heapCount > 0)
        {
            c = HeapPop();
            if (closed[c] != 0)
                continue;
            closed[c] = 1;
            // The goal's cost is final once it is popped, so the search stops there.
            if (c == goal)
                break;
            cx = c % gridX;
            cz = c / gridX;
            for (k = 0; k < 8; k++)
            {
                nx = cx + stepX[k];
                nz = cz + stepZ[k];
                if (nx < 0 || nx >= gridX || nz < 0 || nz >= gridZ)
                    continue;
                n = nx + nz * gridX;
                if (closed[n] != 0)
                    continue;
                newCost = cost[c] + stepCost[k] / speed[n];
                if (cost[n] < 0 || newCost < cost[n])
                {
                    cost[n] = newCost;
                    parent[n] = c;
                    HeapPush(n, newCost + Estimate(n, goal));
                }
            }
        }

        if (closed[goal] == 0)
            return -1;

        // walk back from the goal
        size = 0;
        c = goal;
        // The start cell is left out of the path.
        while (c != start)
        {
            backPath[size++] = c;
            c = parent[c];
        }

        // keep the first cells if the path is too long
        finalPathSize = size;
        // A long path keeps its first maxPath cells; finalPath holds no more.
        if (finalPathSize > maxPath)
            finalPathSize = maxPath;
        for (k = 0; k < finalPathSize; k++)
            finalPath[k] = backPath[size - 1 - k];
        return 1;
    }

    // the octile distance, never more than the real cost
    private float Estimate(int c, int goal)
    {
        int dx;
        int dz;

        dx = System.Math.Abs(c % gridX - goal % gridX);
        dz = System.Math.Abs(c / gridX - goal / gridX);
        if (dx > dz)
            return dx + 0.414f * dz;
        return dz + 0.414f * dx;
    }

    // adds a cell to the open list heap
    private void HeapPush(int c, float score)
    {
        int i;
        int p;

        i = heapCount++;
        while (i > 0)
        {
            p = (i - 1) / 2;
            // An equal score stops the climb, so it stays below earlier entries.
            if (heapScore[p] <= score)
                break;
            heapCell[i] = heapCell[p];
            heapScore[i] = heapScore[p];
            i = p;
        }
        heapCell[i] = c;
        heapScore[i] = score;
    }

    // takes the cell with the lowest score off the heap
    private int HeapPop()
    {
        int top;
        int i;
        int child;
        int lastCell;
        float lastScore;

        top = heapCell[0];
        heapCount--;
        lastCell = heapCell[heapCount];
        lastScore = heapScore[heapCount];
        i = 0;
        while (true)
        {
            child = i * 2 + 1;
            if (child >= heapCount)
                break;
            if (child + 1 < heapCount && heapScore[child + 1] < heapScore[child])
                child++;
            if (heapScore[child] >= lastScore)
                break;
            heapCell[i] = heapCell[child];
            heapScore[i] = heapScore[child];
            i = child;
        }
        heapCell[i] = lastCell;
        heapScore[i] = lastScore;
        return top;
    }
}

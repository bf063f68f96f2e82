using UnityEngine;

[System.Serializable]
public class EnemyAIScript : MonoBehaviour
{
    // the goal of each enemy squad
    public int[] goal;

    // the goal type. 0=idle 1=chase a friendly squad 2=rest in a city 3=go to a flag
    public int[] goalType;

    // the goal of the path stretch under way
    public int[] oldGoal;

    // the goal type of the path stretch under way
    public int[] oldGoalType;

    // the gui script
    private EditorGUIScript gui;

    // the path script
    private PathFinding pathScript;

    // the planning timer
    private float aiTimer;

    public virtual void Start()
    {
        int i;
        int n;

        gui = (EditorGUIScript)GetComponent(typeof(EditorGUIScript));
        pathScript = (PathFinding)GetComponent(typeof(PathFinding));
        n = gui.maxNumSquads;
        goal = new int[n];
        goalType = new int[n];
        oldGoal = new int[n];
        oldGoalType = new int[n];
        for (i = 0; i < n; i++)
        {
            goal[i] = -1;
            oldGoal[i] = -1;
        }
    }

    /// <summary>
    /// Planning runs at most once a second. The timer is reset to 0, not reduced by 1, so any time
    /// past the second is dropped.
    /// </summary>
    public virtual void Update()
    {
        int x;

        if (gui.paused || gui.alert || gui.buttonDown > 0 || gui.endgame != -1)
            return;
        aiTimer += Time.deltaTime;
        if (aiTimer < 1)
            return;
        aiTimer = 0;

        for (x = 0; x < gui.numEnemySquads; x++)
        {
            // Skipped: deleted squads, squads in a fight, and squads still walking a path (path
            // position not -1).
            if (gui.deletedEnemySquads[x] != 0 || gui.enemyFightList[x] != -1 || gui.enemySquadPathPosition[x] != -1)
                continue;

            // resting squads wait until they are fit again
            if (gui.enemyResting[x] == 1)
            {
                // A resting squad stays put until its condition reaches 90. A rest goal is then
                // cleared so the squad plans afresh.
                if (gui.enemySquadCondition[x] < 90)
                    continue;
                gui.enemyResting[x] = 0;
                if (goalType[x] == 2)
                {
                    goalType[x] = 0;
                    oldGoalType[x] = 0;
                }
            }

            // a squad stopped on its way carries on
            if (goalType[x] != 0)
            {
                UpdateSquadGoals(x);
                continue;
            }
            PlanSquad(x);
        }
    }

    // plans the next stretch of enemy squad x toward its goal
    public virtual void UpdateSquadGoals(int x)
    {
        int f;
        int start;
        int end;
        int carrier;
        float tx;
        float tz;
        float dx;
        float dz;

        if (gui.deletedEnemySquads[x] != 0)
        {
            SetIdle(x);
            return;
        }

        // a tired squad goes to rest, an aggressive one may see a weaker squad
        if (goalType[x] == 1 || goalType[x] == 3)
        {
            // GoRest returns 1 on every branch, so any chasing or flag-bound squad below 30 always
            // stops here.
            if (gui.enemySquadCondition[x] < 30 && GoRest(x) != 0)
                return;
        }
        if (goalType[x] == 3 && gui.enemySquadAggressive[x] != 0)
        {
            f = WeakestInSight(x);
            if (f != -1)
            {
                goal[x] = f;
                goalType[x] = 1;
            }
        }

        // the target point
        tx = 0;
        tz = 0;
        if (goalType[x] == 1)
        {
            f = goal[x];
            if (gui.deletedFriendlySquads[f] != 0)
            {
                SetIdle(x);
                return;
            }
            tx = gui.friendlySquadX[f];
            tz = gui.friendlySquadZ[f];
        }
        else if (goalType[x] == 2)
        {
            // Tile index to tile centre. Columns run along x and rows run down z. With tilesX 26,
            // tilesStartX -13, tilesStartZ 8 and goal 30: column 4, row 1, so tx = -9.5 and tz =
            // 6.5.
            tx = goal[x] % gui.tilesX + gui.tilesStartX - 0.5f;
            tz = gui.tilesStartZ - goal[x] / gui.tilesX - 0.5f;
        }
        else if (goalType[x] == 3)
        {
            f = goal[x];
            // Enemy squads are numbered from 100 (see x + 100 below). A result of 100 or more is
            // an enemy carrier, -1 means the flag is loose, and anything else is a friendly squad
            // index.
            carrier = gui.isFlagAttached(f);
            if (carrier >= 100)
            {
                // an enemy squad has it already
                SetIdle(x);
                return;
            }
            if (carrier != -1)
            {
                // follow the friendly squad that carries it
                tx = gui.friendlySquadX[carrier];
                tz = gui.friendlySquadZ[carrier];
            }
            else
            {
                tx = FlagPointX(f);
                tz = FlagPointZ(f);
            }
        }
        else
        {
            SetIdle(x);
            return;
        }

        // arrived?
        dx = gui.enemySquadX[x] - tx;
        dz = gui.enemySquadZ[x] - tz;
        // Arrived within 0.3 units (0.09 is the squared distance).
        if (dx * dx + dz * dz < 0.09f)
        {
            SetIdle(x);
            return;
        }
        start = gui.GetPathTileLocation(gui.enemySquadX[x], gui.enemySquadZ[x]);
        end = gui.GetPathTileLocation(tx, tz);
        if (start == end)
        {
            SetIdle(x);
            return;
        }

        // Set before the search so that FindPath uses the enemy speed table.
        pathScript.isEnemy = 1;
        if (pathScript.FindPath(start, end) != 1)
        {
            SetIdle(x);
            return;
        }
        gui.enemySquadSpeed[x] = 1;
        gui.addSquadPath(x + 100, tx, tz);
        // The stretch's goal is recorded only once a path has been queued.
        oldGoal[x] = goal[x];
        oldGoalType[x] = goalType[x];
    }

    // picks a new goal for an idle squad
    private void PlanSquad(int x)
    {
        int f;
        int t;

        // a tired squad rests at the nearest village or city
        if (gui.enemySquadCondition[x] < 30)
        {
            t = (int)gui.GetTileUnderSquad(x + 100);
            // A tired squad already on a village or city tile rests in place. Castles (tile 10) do
            // not count.
            if (gui.tileData[t] == 8 || gui.tileData[t] == 9)
            {
                gui.enemyResting[x] = 1;
                return;
            }
            if (GoRest(x) != 0)
                return;
        }

        // reserve squads hold until they see a friendly squad
        if (gui.enemySquadReserve[x] != 0)
        {
            if (WeakestInSight(x) == -1)
                return;
            // Once a reserve squad has seen a friendly squad, it stays released for good.
            gui.enemySquadReserve[x] = 0;
        }

        // aggressive squads attack the weakest squad they see
        if (gui.enemySquadAggressive[x] != 0)
        {
            f = WeakestInSight(x);
            if (f != -1)
            {
                goal[x] = f;
                goalType[x] = 1;
                UpdateSquadGoals(x);
                return;
            }
        }

        // its own goal flag
        f = gui.enemySquadGoal[x];
        // Its own flag is dropped when the index is out of range or an enemy squad already carries
        // it.
        if (f < 0 || f >= gui.numFlags || gui.isFlagAttached(f) >= 100)
            f = EndgameFlag(x);
        if (f == -1)
            return;
        goal[x] = f;
        goalType[x] = 3;
        UpdateSquadGoals(x);
    }

    // the flag the enemy needs to win, or -1
    private int EndgameFlag(int x)
    {
        int carried;

        carried = gui.enemySquadFlagAttach[x];
        // enemyEndgameGoal from 0 to 11 is a flag type. A squad already carrying a flag of that
        // type heads for the nearest flag of type enemyEndgameTo, when one is set.
        if (gui.enemyEndgameGoal >= 0 && gui.enemyEndgameGoal < 12)
        {
            if (carried != -1 && gui.flagType[carried] == gui.enemyEndgameGoal && gui.enemyEndgameTo != -1)
                return NearestFlag(x, gui.enemyEndgameTo);
            return NearestFlag(x, gui.enemyEndgameGoal);
        }
        if (gui.enemyEndgameTo != -1)
            return NearestFlag(x, gui.enemyEndgameTo);
        return -1;
    }

    // the nearest flag of a type that no enemy squad carries
    private int NearestFlag(int x, int type)
    {
        int f;
        int best;
        float d;
        float bestD;
        float dx;
        float dz;

        best = -1;
        bestD = 0;
        for (f = 0; f < gui.numFlags; f++)
        {
            if (gui.flagType[f] != type || gui.isFlagAttached(f) >= 100)
                continue;
            dx = FlagPointX(f) - gui.enemySquadX[x];
            dz = FlagPointZ(f) - gui.enemySquadZ[x];
            d = dx * dx + dz * dz;
            // Squared distances are compared. On a tie the lower flag index is kept. The result is
            // -1 when every flag of the type is enemy-carried or none exists.
            if (best == -1 || d < bestD)
            {
                best = f;
                bestD = d;
            }
        }
        return best;
    }

    // sends squad x to the nearest village or city; with none within 3 units it rests where it stands
    private int GoRest(int x)
    {
        int i;
        int t;
        int best;
        float d;
        float bestD;
        float dx;
        float dz;

        best = -1;
        bestD = 0;
        for (i = 0; i < pathScript.numCities; i++)
        {
            t = pathScript.cities[i];
            // cities also holds castles (10), which are not rest places.
            if (gui.tileData[t] != 8 && gui.tileData[t] != 9)
                continue;
            dx = t % gui.tilesX + gui.tilesStartX - 0.5f - gui.enemySquadX[x];
            dz = gui.tilesStartZ - t / gui.tilesX - 0.5f - gui.enemySquadZ[x];
            d = dx * dx + dz * dz;
            if (best == -1 || d < bestD)
            {
                best = t;
                bestD = d;
            }
        }
        // bestD is squared, so 9 means 3 units. With no place in reach the squad rests where it
        // stands, with speed 0.
        if (best == -1 || bestD > 9)
        {
            gui.enemyResting[x] = 1;
            gui.enemySquadSpeed[x] = 0;
            return 1;
        }
        goal[x] = best;
        goalType[x] = 2;
        UpdateSquadGoals(x);
        return 1;
    }

    // the weakest friendly squad within the sight of squad x, or -1
    private int WeakestInSight(int x)
    {
        int n;
        int best;
        float d;
        float bestD;
        float dx;
        float dz;

        best = -1;
        bestD = 0;
        for (n = 0; n < gui.numFriendlySquads; n++)
        {
            if (gui.deletedFriendlySquads[n] != 0)
                continue;
            dx = gui.friendlySquadX[n] - gui.enemySquadX[x];
            dz = gui.friendlySquadZ[n] - gui.enemySquadZ[x];
            d = dx * dx + dz * dz;
            // The sight value is compared with the squared distance, so a sight of 4 reaches 2
            // units.
            if (d > gui.enemySquadSight[x])
                continue;
            // The smallest squad wins. Among equal sizes, the nearer one wins.
            if (best == -1 || gui.friendlySquadSize[n] < gui.friendlySquadSize[best]
                || (gui.friendlySquadSize[n] == gui.friendlySquadSize[best] && d < bestD))
            {
                best = n;
                bestD = d;
            }
        }
        return best;
    }

    // where a squad stands at flag f, as IsSquadAtFlag measures it
    private float FlagPointX(int f)
    {
        if (FlagOnTileCentre(f))
            return Mathf.Floor(gui.flagX[f]) + 0.5f;
        return gui.flagX[f];
    }

    private float FlagPointZ(int f)
    {
        if (FlagOnTileCentre(f))
            return Mathf.Floor(gui.flagZ[f]) + 0.5f;
        return gui.flagZ[f];
    }

    // tile flags and flags on a village, city or castle are reached at the tile centre
    private bool FlagOnTileCentre(int f)
    {
        int t;

        if (gui.flagType[f] > 5)
            return true;
        t = gui.tileData[(int)gui.GetTileUnderFlag(f)];
        return t == 8 || t == 9 || t == 10;
    }

    // the squad has nothing to do
    private void SetIdle(int x)
    {
        goalType[x] = 0;
        oldGoalType[x] = 0;
    }
}

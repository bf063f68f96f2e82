/*
 * Checks the grid path search on loaded missions. Each test paints tile types into a Mission,
 * loads it, takes the PathFinding component, calls FindPath between two cells and reads finalPath
 * and finalPathSize. Cells index an 84-wide grid row by row, and each tile of the 28-wide tile map
 * covers three by three cells.
 */
using Xunit;

// the path search over the 84 x 48 grid, three cells a tile
public class PathFindingTests
{
    static PathFinding Over(Mission mission)
    {
        Play play = Play.With(mission.Friend(-12, 7, 5).Enemy(14, 7, 3, 10));
        return (PathFinding)play.game.GetComponent(typeof(PathFinding));
    }

    static int Cell(int x, int z)
    {
        // For example, Cell(10, 20) is 10 + 20 * 84 = 1690.
        return x + z * 84;
    }

    // the cells of the path that lie on the given tile type
    static int CellsOn(EditorGUIScript game, PathFinding path, int type)
    {
        int count = 0;
        // Dividing a cell's column and row by three gives its tile: cell 1690 is column 10, row
        // 20, so tile 3 + 6 * 28 = 171. Cells are counted, not tiles, so one tile crossed straight
        // adds three.
        for (int i = 0; i < path.finalPathSize; i++)
            if (game.tileData[path.finalPath[i] % 84 / 3 + path.finalPath[i] / 84 / 3 * 28] == type)
                count++;
        return count;
    }

    [Fact]
    public void APathAcrossOpenGroundIsStraight()
    {
        PathFinding path = Over(new Mission());
        // FindPath returns 1 on success. The path leaves out the start cell and ends on the goal,
        // so columns 11 to 40 give 30 cells.
        Assert.Equal(1, path.FindPath(Cell(10, 20), Cell(40, 20)));
        Assert.Equal(30, path.finalPathSize);
        for (int i = 0; i < 30; i++)
            Assert.Equal(Cell(11 + i, 20), path.finalPath[i]);
    }

    [Fact]
    public void APathGoesRoundALakeButThroughARiverItCannotGoRound()
    {
        // Type 3 covers tiles 11 to 14 across and 6 to 9 down, which is cells 33 to 44 by 18 to
        // 29, so row 24 runs straight into it.
        PathFinding path = Over(new Mission().Paint(3, -2, -2, 2, 2));
        EditorGUIScript game = (EditorGUIScript)path.GetComponent(typeof(EditorGUIScript));
        Assert.Equal(1, path.FindPath(Cell(21, 24), Cell(57, 24)));
        Assert.Equal(0, CellsOn(game, path, 3));
        Assert.Equal(Cell(57, 24), path.finalPath[path.finalPathSize - 1]);

        // Tile column 13 of every row becomes type 3, a stripe from edge to edge covering cells 39
        // to 41, so any path must cross it: 3 cells.
        for (int i = 0; i < 448; i++)
            game.tileData[i] = i % 28 == 13 ? 3 : 1;
        // Rebuilds the search's view of tileData after the stripe is written.
        path.Initializewalkability();
        Assert.Equal(1, path.FindPath(Cell(21, 24), Cell(57, 24)));
        Assert.Equal(3, CellsOn(game, path, 3));
    }

    [Fact]
    public void TheEnemyTakesTheForestThatAFriendlySquadGoesRound()
    {
        // Type 2 covers tiles 11 to 14 across and 4 to 10 down, so crossing it straight takes 4
        // tiles, 12 cells.
        PathFinding path = Over(new Mission().Paint(2, -2, -3, 2, 4));
        EditorGUIScript game = (EditorGUIScript)path.GetComponent(typeof(EditorGUIScript));
        // isEnemy stays set on the component between calls, so it is set before each search.
        path.isEnemy = 0;
        path.FindPath(Cell(21, 24), Cell(57, 24));
        Assert.Equal(0, CellsOn(game, path, 2));
        path.isEnemy = 1;
        path.FindPath(Cell(21, 24), Cell(57, 24));
        Assert.Equal(12, CellsOn(game, path, 2));
    }

    [Fact]
    public void AGoalOffTheGridHasNoPath()
    {
        PathFinding path = Over(new Mission());
        // 84 * 48 is one past the last cell, and -1 is before the first.
        Assert.Equal(-1, path.FindPath(Cell(10, 20), 84 * 48));
        Assert.Equal(-1, path.FindPath(-1, Cell(10, 20)));
    }
}

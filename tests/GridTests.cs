// Grids, paths and a patrolling enemy.
using System.Collections;
using UnityEngine;
using Xunit;

public class GridTests
{
    // A 10 by 10 grid at the origin with a wall across x = 4 from z = 0 to z = 7.
    static PathFinder WalledGrid()
    {
        // Reset and Register come first so the grid, wall, player and seeker are built in a fresh
        // scene. The 0.3 seconds of running lets them start up before the seeker is returned.
        Engine.Reset();
        Levels.Register();
        Grid grid = Levels.BuildGrid(new Vector3(0, -0.6f, 0), 10);
        // A wall centred at z 3.5 with a depth of 8 spans z -0.5 to 7.5 at x 4, so cells (4, 0) to
        // (4, 7) are walls and (4, 8) is free.
        Levels.Wall(new Vector3(4, 0.5f, 3.5f), new Vector3(0.5f, 3f, 8f));
        Levels.Make("Player", new Vector3(9, 1, 9), null, "Player");
        PathFinder pf = Levels.Make("Seeker", new Vector3(1, 1, 1)).AddComponent<PathFinder>();
        pf.grid = grid;
        Engine.Run(0.3f);
        return pf;
    }

    [Fact]
    public void TheEnemyPatrolsBetweenItsPoints()
    {
        Play.Start(Levels.Level);
        Transform enemy = GameObject.Find("Enemy").transform;
        float farthest = 0f;
        // The level runs in half-second steps, at most 40 each way, until the enemy reaches x 7.5
        // or more and then comes back to x 1.5 or less.
        for (int i = 0; i < 40 && farthest < 7.5f; i++) { Engine.Run(0.5f); farthest = Mathf.Max(farthest, enemy.position.x); }
        Assert.True(farthest >= 7.5f, "reached " + farthest);
        float nearest = farthest;
        for (int i = 0; i < 40 && nearest > 1.5f; i++) { Engine.Run(0.5f); nearest = Mathf.Min(nearest, enemy.position.x); }
        Assert.True(nearest <= 1.5f, "came back to " + nearest);
    }

    [Fact]
    public void CellsUnderAWallAreWallsAndTheCellCopiesGo()
    {
        PathFinder pf = WalledGrid();
        Assert.True(pf.grid.isWall(4, 0));
        Assert.True(pf.grid.isWall(4, 7));
        Assert.False(pf.grid.isWall(4, 8));
        Assert.False(pf.grid.isWall(3, 3));
        Assert.Null(GameObject.Find("GridCell(Clone)"));
        // The world point at x 20 lies outside the 10-wide grid and counts as a wall, while cell
        // index (20, 0) does not, so the two overloads differ on input that is out of range.
        Assert.True(pf.grid.isWall(new Vector3(20, 0, 0)));
        Assert.False(pf.grid.isWall(20, 0));

        // On a grid that begins off a whole position the wall marks the cell it stands in.
        Grid shifted = Levels.Make("Grid", new Vector3(0.3f, -0.6f, 20)).AddComponent<Grid>();
        shifted.toclone = Levels.GridCell();
        shifted.Grid_X = shifted.Grid_Y = 3;
        Levels.Wall(new Vector3(1.3f, 0.5f, 22), new Vector3(0.5f, 3f, 0.5f));
        Engine.Run(0.3f);
        Assert.True(shifted.isWall(1, 2));
        Assert.True(shifted.isWall(new Vector3(1.3f, 0, 22)));
        Assert.False(shifted.isWall(0, 2));
    }

    [Fact]
    public void APathGoesAroundTheWall()
    {
        PathFinder pf = WalledGrid();
        pf.BeginSearch(new Vector3(8, 0, 1), new Vector3(1, 0, 1));
        Assert.True(pf.pathFound());
        ArrayList path = pf.getPath();
        // The last entry of the path is the cell of the first argument, (8, 1).
        Vector3 last = (Vector3)path[path.Count - 1];
        Assert.Equal(8f, last.x);
        Assert.Equal(1f, last.z);
        bool passedAbove = false;
        Vector3 previous = (Vector3)path[0];
        foreach (Vector3 p in path)
        {
            Assert.False(pf.grid.isWall((int)p.x, (int)p.z));
            // Each step may change x and z by at most 1, so diagonal steps are allowed. Going
            // around the wall must take the path to z 8 or more.
            Assert.True(Mathf.Abs(p.x - previous.x) <= 1f && Mathf.Abs(p.z - previous.z) <= 1f);
            passedAbove |= p.z >= 8f;
            previous = p;
        }
        Assert.True(passedAbove);

        // A search for the cell the seeker stands in keeps it there.
        pf.BeginSearch(new Vector3(1, 0, 1), new Vector3(1.2f, 0, 0.9f));
        Assert.True(pf.pathFound());
        foreach (Vector3 p in pf.getPath())
            Assert.True(p.x == 1f && p.z == 1f, p.ToString());
    }

    [Fact]
    public void APathOnTheSecondGridOfTwo()
    {
        PathFinder pf = WalledGrid();
        Grid second = Levels.Make("Grid", new Vector3(12, -0.6f, 0)).AddComponent<Grid>();
        second.toclone = Levels.GridCell();
        second.Grid_X = second.Grid_Y = 5;
        // The second 5 by 5 grid at x 12 is added to AllGrids, and a search between two points on
        // it must switch pf.grid to that grid.
        GameObject.Find("AllGrids").GetComponent<AllGrids>().Grids.Add(second);
        Engine.Frame();
        pf.BeginSearch(new Vector3(15, 0, 3), new Vector3(12, 0, 1));
        Assert.True(pf.pathFound());
        Assert.Equal(second, pf.grid);
    }

    [Fact]
    public void NoPathToAWallCellOrOffTheGrid()
    {
        PathFinder pf = WalledGrid();
        // (4, 2) is a wall cell, the integer search from (12, 3) starts beyond the 10-wide grid,
        // and x -3 is off the grid, so none of the three may find a path.
        pf.BeginSearch(new Vector3(4, 0, 2), new Vector3(1, 0, 1));
        Assert.False(pf.pathFound());
        pf.BeginSearch(12, 3, 1, 1);
        Assert.False(pf.pathFound());
        pf.BeginSearch(new Vector3(3, 0, 3), new Vector3(-3, 0, 1));
        Assert.False(pf.pathFound());
    }
}

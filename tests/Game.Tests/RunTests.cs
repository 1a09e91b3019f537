/*
 * Plays whole runs through the host to check run behaviour, and sets up each situation on the grid
 * through the game's generators. Each test starts its own Game, released in Dispose.
 * ClearedLineBelow runs before Shape, Wall or the pickups are placed, so what a test places is the
 * only thing below the pixel. Steer scans the lines below the pixel on every call and taps one
 * side of the screen, which lets the tutorial loop play by itself. Most tests end by checking that
 * the engine recorded no exceptions.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// A run: the pixel falls, is steered, paints, picks up, grows and shrinks, and its end shows the
// run's distance, painted pixels and coins; then the rules the run rests on, each in a situation set up
// on the grid through the game's own generators.
public class RunTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so every test gets its own Game, disposed after
    /// it.
    /// </summary>
    readonly Game game = new Game();

    public void Dispose()
    {
        game.Dispose();
    }

    /// <summary>
    /// Read from Scene on each access rather than cached.
    /// </summary>
    static GridManager Grid
    {
        get { return Scene.grid; }
    }

    static StatsManager Stats
    {
        get { return Scene.stats; }
    }

    // Empties the whole grid (as the tutorial does before its megapixel part) and gives the line n
    // lines below the pixel.
    internal static LinkedListNode<GridManager.Line> ClearedLineBelow(int n)
    {
        // Walks back to the first line of the linked list, so lines above the pixel are cleared as
        // well as those below it.
        LinkedListNode<GridManager.Line> line = Grid.player.playerLine;
        while (line.Previous != null) line = line.Previous;
        for (; line != null; line = line.Next)
        {
            foreach (GridData d in line.Value.objects) d.Clear();
            // The line's id, used index, collectible flag and obstacles are reset along with its
            // cells, so nothing generated earlier is left on it.
            line.Value.id = int.MinValue;
            line.Value.usedIndex = 0;
            line.Value.collectible = false;
            line.Value.obstacles.Clear();
        }
        // Counts n lines down from the pixel's line; if n goes past the last line, the result is
        // null or the next step throws.
        line = Grid.player.playerLine;
        for (int i = 0; i < n; i++) line = line.Next;
        return line;
    }

    // A shape of the game's list (its index) generated at column start of line, as the game does.
    static void Shape(LinkedListNode<GridManager.Line> line, int index, int start)
    {
        // The id counter wraps before the pre-increment, keeping ids from 0 to 999: at 999 it
        // becomes -1, and ++ then gives 0.
        if (gridObjectGenerator.idCounter >= 999) gridObjectGenerator.idCounter = -1;
        gridObjectGenerator.indexes[++gridObjectGenerator.idCounter] = index;
        // genFce places the shape and returns its height in lines; setObstacles then runs on each
        // of those lines, starting at the given one.
        int height = gridObjectGenerator.gridObjects[index].genFce(line, gridObjectGenerator.idCounter, start);
        for (int i = 0; i < height; i++, line = line.Next) line.Value.setObstacles();
    }

    // Three one-pixel shapes, every other line, in the pixel's main column: a pixel of 3 falls to nothing.
    internal static void Wall(LinkedListNode<GridManager.Line> line)
    {
        // The step after the third shape also runs, so the fifth line below the first shape must
        // exist.
        for (int i = 0; i < 3; i++, line = line.Next.Next) Shape(line, 0, Grid.player.mainPos);
    }

    // Taps towards the nearest shape below, to pass beside it (or, crash, into it), or (take) onto the
    // nearest white pixel.
    static void Steer(bool take, bool crash)
    {
        PlayerClass p = Grid.player;
        // min and max are the target's column span; id, until set, means no shape has been picked
        // yet.
        int min = int.MaxValue, max = -1, id = int.MinValue;
        LinkedListNode<GridManager.Line> line = p.playerLine.Next;
        for (int n = 0; n < 45 && line != null; n++, line = line.Next)
        {
            for (int c = 0; c < Grid.inLine; c++)
            {
                GridData d = line.Value.objects[c];
                // When taking, every bonus cell counts. Otherwise only uncolored cells count, and
                // once one is found only cells with the same id, so the span covers a single
                // shape.
                if (take ? d.type != GridData.GridDataType.bonus : d.type != GridData.GridDataType.uncolored || id != int.MinValue && d.id != id) continue;
                id = d.id;
                min = Math.Min(min, c);
                max = Math.Max(max, c);
            }
            // Taking stops at the first line with a bonus. Following a shape keeps going for all
            // 45 lines, so the span grows with the shape's lower lines.
            if (take && max >= 0) break;
        }
        int to = p.mainPos;
        // Aims at the middle of the span, e.g. min 4 and max 7 give column 5.
        if (take && max >= 0 || crash && max >= 0) to = (min + max) / 2;
        else if (max >= 0)
        {
            // These are the columns that put the whole pixel just outside the span. With size 3,
            // min 4 and max 6 they are 2 and 8.
            int left = min - 1 - (p.size - 1) / 2, right = max + 1 + p.size / 2;
            // Takes the nearer side, left on a tie, but goes right when the shape sits too close
            // to the left boundary for the pixel to fit.
            to = Math.Abs(left - p.mainPos) <= Math.Abs(right - p.mainPos) && min - p.size > p.LeftBoundary ? left : right;
        }
        if (to != p.mainPos)
        {
            // A touch at x 100 moves left and one at x 540 moves right. It is held for one frame,
            // then released.
            Input.SetTouches(new Touch { position = new Vector2(to < p.mainPos ? 100 : 540, 400) });
            Host.Frames(1);
            Input.SetTouches();
        }
        // One more frame on every call, so a caller's loop advances even when no tap is made.
        Host.Frames(1);
    }

    static void WaitForMenu()
    {
        // Checks up to 600 times, 10 frames apart, and stops at the first active menu. It never
        // fails by itself: the caller's assert does.
        for (int s = 0; s < 600 && Scene.menu.activeMenu == MenuManager.menus.none; s++) Host.Frames(10);
    }

    [Fact]
    public void TheFirstRunTutorialTeachesMovingPaintingTheWhitePixelAndTheMegapixelThenGoesToTheRun()
    {
        game.Start();
        Host.Tap("Camera/consent/checkButton");
        Host.Tap("Camera/consent/okButton");
        Host.Wait(2);
        // A left touch, then a right one, for the tutorial's first two steering lessons.
        Host.Touch(100, 400, 1);
        Host.Wait(0.5f);
        Host.Touch(540, 400, 1);
        HashSet<string> lessons = new HashSet<string>();
        // Up to 60 * 60 steering calls, each taking one or two frames, stopping once the tutorial
        // is marked done.
        for (int f = 0; f < 60 * 60 && !Stats.showTutorial; f++)
        {
            string lesson = Grid.tutorialDecs.shownText;
            // Goes for the white pixel in its lesson and crashes into shapes as a megapixel;
            // otherwise it passes beside shapes, which paints them.
            Steer(lesson.Contains("WHITE PIXEL"), lesson.Contains("MEGAPIXEL!"));
            // A text is recorded only while the description panel is within 30 of the centre, so
            // texts caught mid-slide are left out.
            if (Mathf.Abs(Grid.descBG.transform.localPosition.x) < 30) lessons.Add(Grid.tutorialDecs.shownText);
        }
        Assert.True(Stats.showTutorial);
        // The SortedSet puts the texts in sorted order, so the expected array is sorted too, not
        // given in lesson order.
        Assert.Equal(new[] { "GREAT! NOW PAINT ANOTHER ONE", "NOW TAP THE RIGHT SIDE TO MOVE RIGHT", "PAINT SHAPES TO FILL THE BOOSTER BAR",
            "STEER ALONG A SHAPE TO PAINT IT", "TAKE A WHITE PIXEL, THEN CRASH INTO A SHAPE", "YOU ARE A MEGAPIXEL! CRASH THROUGH EVERYTHING" },
            new SortedSet<string>(lessons));   // each lesson's text stays while its panel is in
        Assert.Contains("GridManager/afterPauseCounter: YOU ARE READY!", Host.Texts());
        Host.Wait(1);
        // Host.Tap returns null when the tap landed.
        Assert.Null(Host.Tap("GridManager/goButton"));
        Host.Wait(3);
        Assert.True(Grid.alive);
        Assert.Equal(3, Grid.player.size);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ARunSteeredLeftAndRightEndsOnTheEndScreenWithItsDistancePixelsAndCoins()
    {
        game.StartFirstRun();
        int start = Grid.player.mainPos;
        // Holding the left side for 0.3 s must move the pixel left of where it started.
        Host.Touch(100, 400, 0.3f);
        Assert.True(Grid.player.mainPos < start);
        int left = Grid.player.mainPos;
        Host.Touch(540, 400, 0.3f);
        Assert.True(Grid.player.mainPos > left);
        // Switched back at the end of the swipe check, so the rest of the run uses taps.
        Stats.controlSet = true;   // the other controls: swipes
        int right = Grid.player.mainPos;
        Host.Swipe(-100);
        Assert.True(Grid.player.mainPos < right);
        Stats.controlSet = false;
        while (Grid.alive) Host.Frames(1);
        // Integer division: 95 fall steps at 10 lines per meter show as 9.
        int meters = Stats.fallSteps / Stats.linesToMeter, pixels = Stats.coloredPixels, coins = Stats.coinsInRun;
        Assert.True(meters > 0 && pixels > 0);
        // A run that ended on its own leaves the pixel at size 0.
        Assert.Equal(0, Grid.player.size);

        WaitForMenu();
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);   // the first run is the best so far
        Host.Key("Escape");
        Host.Wait(3);
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);
        List<string> texts = Host.Texts();
        Assert.Contains("Camera/endLevelMenu/distanceMesh: " + meters, texts);
        Assert.Contains("Camera/endLevelMenu/pixelMesh: " + pixels, texts);
        Assert.Contains("Camera/endLevelMenu/gain/gainCoin: " + coins, texts);
        Assert.False(Grid.missionDescription.gameObject.activeInHierarchy);   // the run's mission popup went with its panel
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PaintingAShapeScoresItsPixelsAndAFullBoosterGrowsAMegapixel()
    {
        game.StartFirstRun();
        int size = Grid.player.size, pixels = Stats.coloredPixels;
        // maxPos + 2 puts the box beside the pixel's path, so it is painted without a crash and
        // the size stays the same.
        Shape(ClearedLineBelow(3), 5, Grid.player.maxPos + 2);   // a box of 8 beside the pixel's path
        Host.Wait(0.5f);
        Assert.Equal(pixels + 8, Stats.coloredPixels);
        Assert.Equal(1, Stats.coloredObjects);
        Assert.Contains("GridManager/infoScoreMesh: + 8", Host.Texts());
        Assert.Contains("GridManager/infoTxtMesh: BOX", Host.Texts());
        Assert.Equal(size, Grid.player.size);
        Assert.InRange(Grid.boosterBar.pixels, 1, 8);

        // Leaves the bar 4 short of full, e.g. a max of 50 with 6 pixels adds 40, so the next box
        // of 8 fills it.
        Grid.boosterBar.addPixels(Grid.boosterBar.max - Grid.boosterBar.pixels - 4);
        Shape(ClearedLineBelow(3), 5, Grid.player.maxPos + 2);
        Host.Wait(0.5f);
        Assert.Equal(1, Stats.megaPixelsInRun);
        Assert.True(Grid.pause);   // the megapixel is coming
        while (Grid.pause) Host.Frames(1);
        // The megapixel adds megapixelSize to the pixel's size, once the pause before it is over.
        Assert.Equal(size + PlayerClass.megapixelSize, Grid.player.size);
        pixels = Stats.coloredPixels;
        Shape(ClearedLineBelow(3), 5, Grid.player.maxPos + 2);
        Host.Wait(0.5f);
        Assert.Equal(pixels + 8, Stats.coloredPixels);
        Assert.Equal(0, Grid.boosterBar.pixels);   // the bar takes no pixels while the megapixel boosts
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACoinIsCountedAWhitePixelGrowsThePixelAndAShapesPixelShrinksIt()
    {
        game.StartFirstRun();
        int size = Grid.player.size, coins = Stats.coins;
        LinkedListNode<GridManager.Line> line = ClearedLineBelow(3);
        gridObjectGenerator.genOneCoin(line, Grid.player.mainPos);
        gridObjectGenerator.whitePixelsGenerated = gridObjectGenerator.EasyWhitePixelsGenerated;   // no more helped ones
        gridObjectGenerator.genWhitepixel(line.Next.Next, Grid.player.mainPos, 0, 0);
        // Host.Field gives one text row per line, starting with the pixel's line.
        string[] field = Host.Field().Split('\n');   // the pixel's line, then the lines below it
        // A 9-column window centred on the main column: the 3-wide pixel, the coin 3 lines below
        // and the white pixel 5 lines below.
        Assert.Equal("...@@@...", field[0].Substring(Grid.player.mainPos - 4, 9));
        Assert.Equal("....$....", field[3].Substring(Grid.player.mainPos - 4, 9));
        Assert.Equal("....o....", field[5].Substring(Grid.player.mainPos - 4, 9));
        Host.Wait(0.5f);
        Assert.Equal(1, Stats.coinsInRun);
        Assert.Equal(coins + 1, Stats.coins);
        Assert.Contains("hud/stats/coinsText: 1", Host.Texts());
        Assert.Equal(1, Stats.whitePixelsInOneFall);
        Assert.Equal(size + 1, Grid.player.size);

        // A one-pixel shape in the main column is crashed into, taking back the pixel that the
        // white pixel added.
        Shape(ClearedLineBelow(3), 0, Grid.player.mainPos);
        Assert.Equal('#', Host.Field().Split('\n')[3][Grid.player.mainPos]);
        Host.Wait(0.5f);
        Assert.Equal(size, Grid.player.size);
        Assert.Equal(1, Stats.painObjectByCrash);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ACoinTakenBesideThePixelsMainColumnFliesToTheCounterAndGoesBackToThePool()
    {
        game.StartFirstRun();
        LinkedListNode<GridManager.Line> line = ClearedLineBelow(3);
        // One column right of the main column, still under a pixel of size 3.
        gridObjectGenerator.genOneCoin(line, Grid.player.mainPos + 1);
        spriteMoveControl coin = line.Value.objects[Grid.player.mainPos + 1].sprite.GetComponent<spriteMoveControl>();
        // The coin's sprite is out of the pool while it is on the grid; it must be back in the
        // pool after its flight.
        Assert.DoesNotContain(coin, GridData.coinPool);
        Host.Wait(2);
        Assert.Equal(1, Stats.coinsInRun);
        Assert.Contains(coin, GridData.coinPool);
    }

    [Fact]
    public void ABombTakenWithNoShapeOnTheScreenFlashesWithoutAnError()
    {
        game.StartFirstRun();
        // A bomb written straight into the main column of a grid with no shapes on it.
        ClearedLineBelow(3).Value.objects[Grid.player.mainPos].Set(GridData.GridDataType.bomb, -501, true);
        Host.Wait(1);
        Assert.True(Stats.getBonuses[0]);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ANewBestShowsTheHighScoreScreenAndARunBelowItTheEndScreen()
    {
        game.StartFirstRun();
        // Each crash into one of the three shapes costs a pixel, so a run of size 3 ends with 3
        // pixels painted.
        Wall(ClearedLineBelow(3));
        Host.Wait(1);
        Assert.False(Grid.alive);
        int steps = Stats.fallSteps;
        WaitForMenu();
        Assert.Equal(MenuManager.menus.highScoreMenu, Scene.menu.activeMenu);
        Assert.Equal(3, Stats.highPixelScore);
        // The latest run's fall steps are at index 9, and -1 marks a slot with no run; the next
        // run moves them to index 8.
        Assert.Equal(steps, Stats.fallStepsInLast10Falls[9]);
        Assert.Equal(-1, Stats.fallStepsInLast10Falls[8]);
        Host.Wait(3);
        Assert.Contains("Camera/highScoreMenu/highScoreInHighScoreMenu: 3", Host.Texts());

        Host.Key("Escape");
        Host.Wait(3);
        Assert.Null(Host.Tap("Camera/endLevelMenu/againButton"));   // the pixel flew out: the grid is ready again
        Host.Wait(3);
        Assert.True(Grid.alive);
        Wall(ClearedLineBelow(3));
        WaitForMenu();
        Assert.Equal(MenuManager.menus.endGameMenu, Scene.menu.activeMenu);   // 3 pixels again: no new best
        Assert.Equal(3, Stats.highPixelScore);
        Assert.Equal(steps, Stats.fallStepsInLast10Falls[8]);
        // Two runs have ended: the new best and the one that matched it.
        Assert.Equal(2, Stats.deathCounter);
        Assert.Empty(EngineHost.Exceptions);
    }
}

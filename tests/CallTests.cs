/*
 * Checks two shared helpers. The CSV reader turns text into a grid indexed [column, row] and keeps
 * quoted commas, doubled quotes and empty fields. MonoSingleton.Instance returns the scene's own
 * component, or else makes one that survives a scene load while the scene's object does not.
 */
using System;
using UnityEngine;
using Xunit;

public class CallTests
{
    [Fact]
    public void CSVReader_QuotedFieldsDoubledQuotesAndEmptyFields()
    {
        string[,] grid = CSVReader.SplitCsvGrid(string.Join(Environment.NewLine, "Key,English", "\"a, b\",\"say \"\"hi\"\"\"", "c,,d"));
        Assert.Equal((3, 4), (grid.GetLength(0), grid.GetLength(1)));
        Assert.Equal(new[] { "a, b", "say \"hi\"" }, new[] { grid[0, 1], grid[1, 1] });
        Assert.Equal(new[] { "c", "", "d" }, new[] { grid[0, 2], grid[1, 2], grid[2, 2] });
        // The header row has only two fields, so its third column stays null rather than empty.
        Assert.Null(grid[2, 0]);
        Assert.Equal(new[] { "a", "", "b" }, CSVReader.SplitCsvLine("a,,b"));
    }

    class InScene : MonoSingleton<InScene> { }
    class Made : MonoSingleton<Made> { }

    [Fact]
    public void MonoSingleton_TheScenesInstanceElseANewOneKeptAcrossLoads()
    {
        Session.Start();
        InScene inScene = new GameObject("InScene", typeof(InScene)).GetComponent<InScene>();
        Assert.Same(inScene, InScene.Instance);
        Made made = Made.Instance;
        Assert.True(made);
        Session.Run("tap Play", "wait 0.1");
        Assert.Equal("Game", Engine.scene);
        Assert.True(made);
        Assert.Same(made, Made.Instance);
        Assert.False(inScene);
    }
}

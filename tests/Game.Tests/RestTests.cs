/*
 * Checks ScrollGrid's recycling of its 20 pages. Each callback is recorded with a copy of its page
 * array and its start and end page indices. The test then checks the three reused page objects and
 * their window as the grid moves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RestTests
{
    // The level map as LevelViewModule drives it: 20 pages of 12 levels, 3 page objects kept,
    // going to the current level's page refills the same objects through the callback.
    [Fact]
    public void ScrollGridRecyclesItsPagesAroundTheGivenPage()
    {
        var grid = new GameObject("ScrollGrid").AddComponent<ScrollGrid>();
        grid.item = new GameObject("Page");
        grid.item.SetActive(false);
        var calls = new List<(Transform[] pages, int start, int end)>();
        try
        {
            // Cloned so that a later refill of the same array cannot change an earlier record.
            grid.SetGrid(20, (t, start, end) => calls.Add(((Transform[])t.Clone(), start, end)));
            Assert.Single(calls);
            Assert.Equal((0, 2), (calls[0].start, calls[0].end));
            Assert.Equal(3, calls[0].pages.Length);
            Assert.All(calls[0].pages, p => Assert.Same(grid.transform, p.parent));

            // 45 / 12 is 3 by integer division, and the window centres on it as pages 2 to 4.
            grid.GoToIndexNew(45 / 12);
            Assert.Equal((2, 4), (calls[1].start, calls[1].end));
            Assert.Equal(calls[0].pages, calls[1].pages);
            Assert.Equal(2 * grid.cellHeight, calls[1].pages[0].localPosition.y);

            grid.GotoIndex(19);
            // Page 19 is the last, so the window is 17 to 19 rather than centred on 19.
            Assert.Equal((17, 19), (calls[2].start, calls[2].end));

            grid.ClearChild();
            EngineLoop.Frames(1);
            // Unity's overloaded == reports destroyed objects as null.
            Assert.All(calls[0].pages, p => Assert.True(p == null));
        }
        finally { Object.DestroyImmediate(grid.item); Object.DestroyImmediate(grid.gameObject); }
    }
}

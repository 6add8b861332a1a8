using UnityEngine;
using Xunit;

public class UnityCoreTests
{
    // PoolUI loads its prefabs through Resources; the test hands it one directly.
    class ToastPool : PoolUI
    {
        public void Seed(string name, Transform prefab) { listPrefabName[name] = prefab; }
    }

    static ToastPool NewPool(out Transform prefab, out Transform screen)
    {
        var pool = new GameObject("Pools").AddComponent<ToastPool>();
        prefab = new GameObject("Toast").transform;
        new GameObject("Label").transform.parent = prefab;
        prefab.gameObject.SetActive(false);
        pool.Seed("Toast", prefab);
        screen = new GameObject("Screen").transform;
        return pool;
    }

    static void Cleanup(params Component[] roots)
    {
        foreach (var c in roots) Object.DestroyImmediate(c.gameObject);
    }

    [Fact]
    public void PoolSpawnsACloneAndTakesItBackAfterItsTime()
    {
        var pool = NewPool(out var prefab, out var screen);
        try
        {
            Assert.Equal("PoolRoot(ToastPool)", pool.root.name);
            Assert.Same(pool.transform, pool.root.parent);

            var toast = pool.DoSpawnNew("Toast", screen, 2f);
            Assert.NotSame(prefab, toast);
            Assert.Equal("Toast", toast.name);
            Assert.Same(screen, toast.parent);
            Assert.True(toast.gameObject.activeInHierarchy);
            Assert.NotNull(toast.Find("Label"));

            EngineLoop.Frames(60);
            Assert.True(toast.gameObject.activeSelf);
            EngineLoop.Frames(61);
            Assert.False(toast.gameObject.activeSelf);
            Assert.Same(pool.root, toast.parent);

            Assert.Same(toast, pool.DoSpawn("Toast", screen));
            Assert.True(toast.gameObject.activeSelf);
        }
        finally { Cleanup(pool, prefab, screen); }
    }

    [Fact]
    public void TimeScaleZeroFreezesTheGamesWaitForSeconds()
    {
        var pool = NewPool(out var prefab, out var screen);
        try
        {
            Time.timeScale = 0f;
            var toast = pool.DoSpawnNew("Toast", screen, 0.5f);
            EngineLoop.Frames(120);
            Assert.True(toast.gameObject.activeSelf);

            Time.timeScale = 1f;
            EngineLoop.Frames(31);
            Assert.False(toast.gameObject.activeSelf);
        }
        finally
        {
            Time.timeScale = 1f;
            Cleanup(pool, prefab, screen);
        }
    }
}

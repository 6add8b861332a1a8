/*
 * Checks layout files, the text form Resources reads for prefabs and scenes. Each file is written
 * under a temporary Resources root. Indented lines make children; properties come before '|' and
 * components with their fields after it. Fields take text, numbers, @paths or [ ] lists of
 * references. One test spawns a pooled item twice through PoolUI; the other loads scene 0, whose
 * loader goes on to scene 1.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LayoutTests
{
    // Writes the layouts to a temporary Resources folder and runs the test with Resources reading from it.
    static void WithLayouts(Dictionary<string, string> files, System.Action test)
    {
        // A random folder name keeps each run's files apart.
        string root = Path.Combine(Path.GetTempPath(), "layouts_" + Path.GetRandomFileName());
        foreach (var file in files)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, file.Key)));
            // Keys may hold subfolders, so each file's directory is created before the file is
            // written.
            File.WriteAllText(Path.Combine(root, file.Key), file.Value);
        }
        // Root is restored and the folder deleted in the finally block, even when the test throws.
        string old = Resources.Root;
        Resources.Root = root;
        try { test(); }
        finally { Resources.Root = old; Directory.Delete(root, true); }
    }

    [Fact]
    public void PooledItemLayoutSpawnsTwiceWithItsChildrenAndReferences()
    {
        // A leading "#" marks a comment line. An @path is relative to the item, such as
        // @Texts/Name, or starts with the item's own name, as in @UIPool_testItem/Parts.
        WithLayouts(new Dictionary<string, string>
        {
            ["GamePrefab/UIViewPool/UIPool_testItem.layout"] =
                "# an item of a grid\n" +
                "UIPool_testItem | BoxDetailItem icon=@Icon nameLabel=@Texts/Name OpenBox_Parts=@UIPool_testItem/Parts\n" +
                "  Icon pos=1,2,0 | UISprite\n" +
                "  Texts\n" +
                "    Name | UILabel text=\"Box of gold\"\n" +
                "  Parts active=false\n",
        }, () =>
        {
            // The pool spawns by layout name under the grid transform it is given.
            PoolUI pool = new GameObject("PoolManager").AddComponent<PoolUI>();
            Transform grid = new GameObject("Grid").transform;
            // Two spawns from one layout must give separate objects under the grid.
            Transform first = pool.DoSpawn("UIPool_testItem", grid);
            Transform item = pool.DoSpawn("UIPool_testItem", grid);

            Assert.Equal(2, grid.childCount);
            Assert.Equal("UIPool_testItem", item.name);
            BoxDetailItem detail = item.GetComponent<BoxDetailItem>();
            Assert.Same(item.Find("Texts/Name").GetComponent<UILabel>(), detail.nameLabel);
            Assert.Equal("Box of gold", detail.nameLabel.text);
            Assert.Same(item.Find("Icon").GetComponent<UISprite>(), detail.icon);
            // Each copy's references point into its own children, so the two icons differ.
            Assert.NotSame(first.GetComponent<BoxDetailItem>().icon, detail.icon);
            Assert.Equal(new Vector3(1, 2, 0), detail.icon.transform.localPosition);
            Assert.False(detail.OpenBox_Parts.activeSelf);
            // Both roots are destroyed at once, so the next test starts without them.
            Object.DestroyImmediate(pool.gameObject);
            Object.DestroyImmediate(grid.gameObject);
        });
    }

    [Fact]
    public void LoaderSceneStartsAndLoadsTheMainSceneWhoseScriptsAwake()
    {
        // Quotes allow a name with a space, and list=[@Wall @Gold] fills a list with the two child
        // components in order.
        WithLayouts(new Dictionary<string, string>
        {
            ["Scenes/0.layout"] =
                "Loader | LoadScene lblProgress=@Loader/Progress\n" +
                "  Progress | UILabel\n" +
                "MapPrefabRoot\n" +
                "EffectPrefabRoot\n",
            ["Scenes/1.layout"] =
                "\"Prefab List\" | PrefabList list=[@Wall @Gold]\n" +
                "  Wall | MapPoolGameObjectInfo objName=wall objPath=\"GamePrefab/GamePre/MapPoint_1/\"\n" +
                "  Gold | MapPoolGameObjectInfo objName=gold\n",
        }, () =>
        {
            // Five frames let the loader run, setting its progress to 45% and loading scene 1.
            SceneManager.LoadScene(0);
            UILabel progress = GameObject.Find("Progress").GetComponent<UILabel>();
            EngineLoop.Frames(5);

            // After scene 1 loads, the label compares equal to null, yet its last text, 45%, can
            // still be read.
            Assert.True(progress == null);
            Assert.Equal("45%", progress.text);
            Assert.NotNull(GameObject.Find("MapPrefabRoot"));
            Assert.Same(GameObject.Find("Prefab List").GetComponent<PrefabList>(), PrefabList.instance);
            Assert.Equal(new[] { "wall", "gold" }, PrefabList.instance.list.ConvertAll(info => info.objName));
            // MapPrefabRoot is still found after the switch to scene 1, so these roots are
            // destroyed by hand and the static instance is cleared.
            foreach (string name in new[] { "MapPrefabRoot", "EffectPrefabRoot", "Prefab List" })
                Object.DestroyImmediate(GameObject.Find(name));
            PrefabList.instance = null;
        });
    }
}

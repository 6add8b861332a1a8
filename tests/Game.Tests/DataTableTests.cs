/*
 * Checks the local data tables through LocalModelManager's Models. The first test joins chapters
 * to levels and roles to their level-up rows, skills and award items in the tables as loaded. The
 * second test points Resources at a temporary folder holding one bad table and expects the parse
 * error to name the file, row, column and value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LocalModels;
using LocalModels.Bean;
using LocalModels.Model;
using UnityEngine;
using Xunit;

public class DataTableTests
{
    [Fact]
    public void ChaptersHoldTheirLevelsAndRolesTheirLevelUpRows()
    {
        // LevelDataModule and RoleDataModule don't compile yet: the same joins, through the Models they call.
        LocalModelManager tables = ZS_Entity<LocalModelManager>.GetEntity();
        IList<Cannon_level> levels = tables.GetCannon_levelModelInstance().GetAllElements();
        Assert.Equal(new[] { 1, 2 }, tables.GetCannon_chapterModelInstance().GetAllElements().Select(c => c.ID));
        // Order matters here: chapter 1's levels must run 1 to 37 in table order, and chapter 2's
        // must run 1 to 6.
        Assert.Equal(Enumerable.Range(1, 37), levels.Where(l => l.shopID == 1).Select(l => l.index));
        Assert.Equal(Enumerable.Range(1, 6), levels.Where(l => l.shopID == 2).Select(l => l.index));
        Cannon_level first = tables.GetCannon_levelModelInstance().GetElementById(1);
        Assert.Equal("1002,1003", first.map);
        Assert.Equal("1001;1004", first.startAndEndMap);

        IList<Role_LevelUP> levelUps = tables.GetRole_LevelUPModelInstance().GetAllElements();
        foreach (Role_Role role in tables.GetRole_RoleModelInstance().GetAllElements())
        {
            // Every star from starDefault to starMax inclusive needs a level-up row for the role's
            // type.
            for (int star = role.starDefault; star <= role.starMax; star++)
                Assert.Contains(levelUps, u => u.roleType == role.roleType && u.roleStar == star);
            // skillNormal_ID is a ';'-separated list, and each id in it must resolve to a
            // normal-skill row.
            Assert.All(role.skillNormal_ID.Split(';'),
                id => Assert.NotNull(tables.GetRole_skill_NormalModelInstance().GetElementById(int.Parse(id))));
            // The role must appear as an award item of type 6 whose roleID is the role's ID.
            Assert.Contains(tables.GetItem_AwardModelInstance().GetAllElements(), i => i.type == 6 && i.roleID == role.ID);
        }
        // An ID with no row gives null rather than throwing.
        Assert.Null(tables.GetRole_RoleModelInstance().GetElementById(99));
    }

    [Fact]
    public void AWordInAnIntColumnIsReportedWithFileAndRow()
    {
        string root = Path.Combine(Path.GetTempPath(), "DataTableTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "LocalData"));
        // The header is row 1, so the "many" line for ID 2 is row 3, which the message must name.
        File.WriteAllText(Path.Combine(root, "LocalData", "Timegift_Time.txt"), "ID\tNeedStar\tTime\n1\t50\t30\n2\tmany\t60\n");
        // Root is put back in the finally block so that the other tests read the real tables; test
        // parallelization is off for this assembly.
        string before = Resources.Root;
        Resources.Root = root;
        try
        {
            FormatException e = Assert.Throws<FormatException>(() => new Timegift_TimeModel().GetAllElements());
            Assert.Contains("LocalData/Timegift_Time.txt row 3, column NeedStar: 'many'", e.Message);
        }
        finally
        {
            Resources.Root = before;
            Directory.Delete(root, true);
        }
    }
}

/*
 * Holds one chapter record with the level elements added to it in order, and finds a level by the
 * index field of its data; the three lookups differ only in what they return when no level
 * matches.
 */
using System.Collections.Generic;
using LocalModels.Bean;

public class ChapterDataElement
{
    public Cannon_chapter data;
    public List<LevelDataElement> listLevel = new List<LevelDataElement>();

    public ChapterDataElement(Cannon_chapter mData)
    {
        data = mData;
    }

    public void AddLvl(LevelDataElement l)
    {
        listLevel.Add(l);
    }

    /// <summary>
    /// Returns the first level whose data index equals mIndex; with no match it falls back to the
    /// first level, and on an empty list that indexer throws ArgumentOutOfRangeException.
    /// </summary>
    public LevelDataElement GetLevelAsIndex(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        return listLevel[0];
    }

    /// <summary>
    /// A miss here yields null instead of the first level, so callers must check the result.
    /// </summary>
    public LevelDataElement GetLevelAsIndexNew(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                    
                return listLevel[i];
            }
        }
        return null;
   }
    public LevelDataElement GetLevelAsIndexOrNull(int mIndex)
    {
        for (int i = 0; i < listLevel.Count; i++)
        {
            if (listLevel[i].data.index == mIndex)
            {
                return listLevel[i];
            }
        }
        return null;
    }
}

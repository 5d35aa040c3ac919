/*
 * Persists player-wide progress (coins, gems, the ad-free flag, mount and drawing unlocks and,
 * when an achievement manager exists, achievement levels and craft, break and kill counters) to a
 * single NBT file. Init must run first: it points the path under SaveHelper.protectedSavePathRoot
 * and loads once, guarded by hasInited. SaveData rebuilds the whole compound from GlobalData each
 * time and overwrites the file. LoadData reads it back value by value, so a missing or malformed
 * tag only leaves that one value at whatever GlobalData already held.
 */
using UnityEngine;
using System.IO;
using LibNbt;
using LibNbt.Tags;

public class GlobalDataFile
{
    /// <summary>
    /// This initial path is used only until Init replaces it, so a SaveData call made before Init
    /// writes to this location.
    /// </summary>
    static private string globalFilePath = "MyData/Global.dat";    

    static private bool hasInited = false;

    /// <summary>
    /// Repeat calls are no-ops, so loading happens at most once for the lifetime of this static
    /// state, even if several callers invoke Init.
    /// </summary>
    static public void Init()
    {
        if(hasInited == true) return;

        // The path must be set before LoadData because LoadData reads globalFilePath.
        globalFilePath = SaveHelper.protectedSavePathRoot + "Global.dat";
        LoadData();
        hasInited = true;
    }



    /// <summary>
    /// Builds a fresh root compound named Global from the current GlobalData values and writes it
    /// over the file, so nothing from the previous save survives unless GlobalData still holds it.
    /// </summary>
    static public void SaveData()
    {
        NbtFile nbtFile = new NbtFile();
        nbtFile.RootTag = new NbtCompound("Global");

        NbtTag tag;
        tag = new NbtInt("coin", GlobalData.coins);
        nbtFile.RootTag.Tags.Add(tag);
        tag = new NbtInt("gem", GlobalData.gems);
        nbtFile.RootTag.Tags.Add(tag);
        // Booleans are stored as NBT ints, 0 for false and 1 for true; LoadData treats any nonzero
        // value as true.
        tag = new NbtInt("adFree", GlobalData.isAdFree == false ? 0 : 1);
		nbtFile.RootTag.Tags.Add(tag);
        // Lists are typed TAG_Int and their entries are unnamed because LoadData reads them back
        // by position: entry i in the list is index i in the array.
        NbtList tagList = new NbtList("mountUnlock", new NbtInt[0], NbtTagType.TAG_Int);
        for(int i = 0; i < GlobalData.mountUnlockArray.Length; ++i)
            tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.mountUnlockArray[i] == false ? 0 : 1));
        nbtFile.RootTag.Tags.Add(tagList);

        tagList = new NbtList("drawingUnlock", new NbtInt[0], NbtTagType.TAG_Int);
        for(int i = 0; i < GlobalData.drawingArray.Length; ++i)
            tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.drawingArray[i].isUnlocked == false ? 0 : 1));
        nbtFile.RootTag.Tags.Add(tagList);
        
        // Without an achievement manager these four lists are left out of the file entirely.
        if (GlobalData.achievementManager != null)
        {
            tagList = new NbtList("achievementLevel", new NbtInt[0], NbtTagType.TAG_Int);
            for (int i = 0; i < GlobalData.achievementManager.achievementArray.Length; ++i)
                tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.achievementManager.achievementArray[i].Level));
            nbtFile.RootTag.Tags.Add(tagList);

            tagList = new NbtList("craft", new NbtInt[0], NbtTagType.TAG_Int);
            for (int i = 0; i < GlobalData.achievementManager.craftItemAmountArray.Length; ++i)
                tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.achievementManager.craftItemAmountArray[i]));
            nbtFile.RootTag.Tags.Add(tagList);

            tagList = new NbtList("break", new NbtInt[0], NbtTagType.TAG_Int);
            for (int i = 0; i < GlobalData.achievementManager.breakedBlockAmountArray.Length; ++i)
                tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.achievementManager.breakedBlockAmountArray[i]));
            nbtFile.RootTag.Tags.Add(tagList);

            tagList = new NbtList("kill", new NbtInt[0], NbtTagType.TAG_Int);
            for (int i = 0; i < GlobalData.achievementManager.killAmountArray.Length; ++i)
                tagList.Tags.Add(new NbtInt(string.Empty, GlobalData.achievementManager.killAmountArray[i]));
            nbtFile.RootTag.Tags.Add(tagList);
        }

        nbtFile.SaveFile(globalFilePath);
    }

    /// <summary>
    /// Returns silently when the file is missing or fails to load, leaving GlobalData at its
    /// current values. Each value has its own try block, so a missing or wrongly typed tag skips
    /// just that value.
    /// </summary>
    static void LoadData()
    {
        if (File.Exists(globalFilePath) == false) return;  

        NbtFile nbtFile = new NbtFile();
        try
        {
            nbtFile.LoadFile(globalFilePath);
        }
        catch
        {
            return;
        }

        try
        {
            GlobalData.coins = nbtFile.RootTag.Get<NbtInt>("coin").Value;
        }
        catch
        {

        }

        try
        {
            GlobalData.gems = nbtFile.RootTag.Get<NbtInt>("gem").Value;
        }
        catch
        {

        }

		try
		{
			GlobalData.isAdFree = nbtFile.RootTag.Get<NbtInt>("adFree").Value == 0 ? false : true;
		}
		catch
		{

		}

        try
        {
            NbtList tagList = nbtFile.RootTag.Get<NbtList>("mountUnlock");
            // At most the first 8 saved entries are restored; for example, a 10-entry list
            // restores indices 0 to 7.
            int size = Mathf.Min(8, tagList.Tags.Count);
            for (int i = 0; i < size; ++i)
            {
                GlobalData.mountUnlockArray[i] = tagList.Get<NbtInt>(i).Value == 0 ? false : true;
            }
        }
        catch
        {

        }

        try
        {
            NbtList tagList = nbtFile.RootTag.Get<NbtList>("drawingUnlock");
            // The loop runs over the saved count; if an entry throws, the catch ends the loop and
            // entries already applied keep their new state.
            int size = tagList.Tags.Count;
            for (int i = 0; i < size; ++i)
            {
                GlobalData.drawingArray[i].SetUnlockState(tagList.Get<NbtInt>(i).Value == 0 ? false : true);
            }
        }
        catch
        {

        }

        // Achievement data is restored only when the manager exists at load time; because Init
        // loads once, a manager created later does not receive it from this method.
        if (GlobalData.achievementManager != null)
        {
            AchievementManager am = GlobalData.achievementManager;

            try
            {
                NbtList tagList = nbtFile.RootTag.Get<NbtList>("achievementLevel");
                // Copies the shorter of the saved and current lengths: 5 saved entries against 7
                // slots fill indices 0 to 4, leave 5 and 6 untouched, and extra saved entries are
                // ignored.
                int size = Mathf.Min(am.achievementArray.Length, tagList.Tags.Count);
                for (int i = 0; i < size; ++i)
                {
                    am.achievementArray[i].SetLevel(tagList.Get<NbtInt>(i).Value);
                }
            }
            catch
            {

            }

            try
            {
                NbtList tagList = nbtFile.RootTag.Get<NbtList>("craft");
                int size = Mathf.Min(am.craftItemAmountArray.Length, tagList.Tags.Count);
                for (int i = 0; i < size; ++i)
                {
                    am.craftItemAmountArray[i] = tagList.Get<NbtInt>(i).Value;
                }
            }
            catch
            {

            }

            try
            {
                NbtList tagList = nbtFile.RootTag.Get<NbtList>("break");
                int size = Mathf.Min(am.breakedBlockAmountArray.Length, tagList.Tags.Count);
                for (int i = 0; i < size; ++i)
                {
                    am.breakedBlockAmountArray[i] = tagList.Get<NbtInt>(i).Value;
                }
            }
            catch
            {

            }

            try
            {
                NbtList tagList = nbtFile.RootTag.Get<NbtList>("kill");
                int size = Mathf.Min(am.killAmountArray.Length, tagList.Tags.Count);
                for (int i = 0; i < size; ++i)
                {
                    am.killAmountArray[i] = tagList.Get<NbtInt>(i).Value;
                }
            }
            catch
            {

            }
        }
    }
}

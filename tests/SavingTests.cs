/*
 * Round-trips the saved level and score through the save folder, including reading a save left at
 * an older fixed path and refusing a save file of another type.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SavingTests : GameTest
{
    [Fact]
    public void LevelAndScoreAreReadBack()
    {
        SaveLoad.SaveGameLevel(4);
        SaveLoad.SaveGameScore(12);

        Assert.Equal(4, SaveLoad.LoadGameLevel());
        Assert.Equal(12, SaveLoad.LoadGameScore());
    }

    [Fact]
    public void ASaveAtTheOlderFixedPathIsReadAndCopiedOver()
    {
        string current = Application.persistentDataPath, older = "/data/data/com.ss.superslice/files";
        try
        {
            // Writes both values at the older path and then switches back, so the reads must find
            // them there.
            Application.persistentDataPath = older;
            SaveLoad.SaveGameLevel(6);
            SaveLoad.SaveGameScore(30);
            Application.persistentDataPath = current;
            Assert.Equal(6, SaveLoad.LoadGameLevel());
            Assert.Equal(30, SaveLoad.LoadGameScore());
        }
        finally
        {
            Application.persistentDataPath = current;
            // Removes the older path's parent folder, so the reads that follow can only succeed if
            // loading copied the saves into the current folder.
            Directory.Delete(Path.GetDirectoryName(older), true);
        }
        Assert.Equal(6, SaveLoad.LoadGameLevel());
        Assert.Equal(30, SaveLoad.LoadGameScore());
    }

    [Serializable]
    private class OtherData { }

    [Fact]
    public void ASaveFileHoldingAnotherTypeIsRefused()
    {
        // A save file under the level's file name that holds an unrelated type must make the load
        // throw instead of returning a value.
        using (FileStream file = File.Create(Path.Combine(Application.persistentDataPath, "gameLevel.gd")))
#pragma warning disable SYSLIB0011 // the game's save format
            new BinaryFormatter().Serialize(file, new OtherData());
#pragma warning restore SYSLIB0011
        Assert.Throws<SerializationException>(() => SaveLoad.LoadGameLevel());
    }
}

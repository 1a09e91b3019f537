/*
 * Each test points PlayerPrefs at a file of its own and empties DataSaver's dictionaries, then
 * saves values and loads them back from that file, checking both a good round trip and a rejected
 * blob.
 */
using System;
using System.IO;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// DataSaver keeps all progress in one encrypted PlayerPrefs blob guarded by a hash.
public class DataSaverTests : IDisposable
{
    /// <summary>
    /// A new GUID for each test instance keeps the tests from reading each other's saves.
    /// </summary>
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "DataSaverTests-" + Guid.NewGuid().ToString("N") + ".txt");

    public DataSaverTests()
    {
        PlayerPrefs.FilePath = prefsFile;
        DataSaver.parse(string.Empty);
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    [Fact]
    public void SavedIntsFloatsAndStringsLoadBackAfterTheDictionariesWereCleared()
    {
        DataSaver.SetInt("coins", 1250);
        DataSaver.SetFloat("sensitivity", 1.75f);
        DataSaver.SetString("lastShape", "SMALL STAR");
        DataSaver.Save();

        DataSaver.parse(string.Empty);
        Assert.False(DataSaver.hasIntKey("coins"));
        PlayerPrefs.FilePath = prefsFile;   // read back from the file, as the next run would
        DataSaver.Load();

        Assert.True(DataSaver.loadedOK);
        Assert.Equal(1250, DataSaver.GetInt("coins"));
        Assert.Equal(1.75f, DataSaver.GetFloat("sensitivity"));
        Assert.Equal("SMALL STAR", DataSaver.GetString("lastShape"));
    }

    [Fact]
    public void ABlobWhoseHashDoesNotMatchLoadsAsEmpty()
    {
        DataSaver.SetInt("coins", 10);
        DataSaver.Save();
        // The blob is replaced by one that is encrypted the same way but whose hash does not match
        // its content, so Load must reject it.
        PlayerPrefs.SetString(DataSaver.myKey, DataSaver.encrypt("coins:999999\n-\n-\n-\n"));

        DataSaver.Load();

        // A rejected load clears loadedOK and leaves no keys, so GetInt gives 0.
        Assert.False(DataSaver.loadedOK);
        Assert.False(DataSaver.hasIntKey("coins"));
        Assert.Equal(0, DataSaver.GetInt("coins"));
    }
}

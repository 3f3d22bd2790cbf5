using System;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new session of the game through the start, in a persistent data folder of
/// its own, and reads what the start prints.
/// </summary>
public abstract class GameTest
{
    protected StringWriter output;

    protected GameTest()
    {
        NewSession();
    }

    protected void NewSession()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        foreach (Type singleton in new[] { typeof(AdManager), typeof(GameManager), typeof(Purchaser), typeof(RewardBasedVideoAd) })
        {
            singleton.GetField("instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, null);
        }
        typeof(GameManager).GetField("rand", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new System.Random());
        typeof(StageManager).GetField("stage", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 1);
        AudioListener.pause = false;
        UnityPurchasing.paysForTests = false;
        BannerView.showing = 0;
        OneSignal.startedAppId = null;
        Console.SetOut(output = new StringWriter());
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameManager gm => Find<GameManager>("GameManager");

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    /// <summary>
    /// The words the round serves, as the persistent copy of ipa_words_clean.s3db, which the game
    /// reads before its own.
    /// </summary>
    protected static void CleanWords(params string[] words)
    {
        using SqliteConnection connection = new SqliteConnection("URI=file:" + Application.persistentDataPath + "/ipa_words_clean.s3db");
        connection.Open();
        using SqliteCommand command = new SqliteCommand("CREATE TABLE words (word TEXT, ipa TEXT)", connection);
        command.ExecuteNonQuery();
        command.CommandText = "INSERT INTO words VALUES (@word, '')";
        command.Parameters.Add(new SqliteParameter("@word"));
        foreach (string word in words)
        {
            command.Parameters[0].Value = word;
            command.ExecuteNonQuery();
        }
    }

    /// <summary>Words that only the 'ch' rule or a letter swap can misspell, never into a word.</summary>
    protected static void ChWords()
    {
        CleanWords("match", "batch", "hatch", "latch", "patch");
    }

    protected static void Answer(bool right)
    {
        Program.Click((gm.GetWrongWord() == null) == right ? "Right" : "Wrong");
    }

    /// <summary>Answers right until the word shown is misspelled or not, as asked, then wrong.</summary>
    protected static void LoseOn(bool misspelled)
    {
        for (int i = 0; Scene != "Game_Over" && i < 100; i++)
        {
            Answer((gm.GetWrongWord() != null) != misspelled);
        }
        Assert.Equal("Game_Over", Scene);
    }
}

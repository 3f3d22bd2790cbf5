/*
 * Plays rounds against small word tables written into the persistent folder, then checks what
 * answers, stage changes and database loading do to the shown word, the game-over texts and the
 * saved stage.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void RightAnswerShowsNextWordAndWrongOneShowsTheWordsOnGameOver()
    {
        ChWords();
        Program.Start();
        Program.Click("Play");
        Assert.Equal("Playing", Scene);
        string first = gm.GetCorrectWord();
        // The label shows the misspelled word when one was made, and otherwise the correct one.
        Assert.Equal(gm.GetWrongWord() ?? first, TextOf("Word"));
        Answer(true);
        Assert.NotEqual(first, gm.GetCorrectWord());
        Assert.Equal(gm.GetWrongWord() ?? gm.GetCorrectWord(), TextOf("Word"));

        // Ending on a misspelled word fills both game-over slots in upper case and triggers an
        // interstitial.
        LoseOn(misspelled: true);
        Assert.Equal(gm.GetWrongWord().ToUpper(), TextOf("Wrong Word"));
        Assert.Equal(gm.GetCorrectWord().ToUpper(), TextOf("Correct Word"));
        Assert.Contains("[ads] interstitial shown", output.ToString());

        Program.Click("Play Again");
        // Ending on a correctly spelled word puts it in the Wrong Word slot and hides the Correct
        // Word text.
        LoseOn(misspelled: false);
        Assert.Equal("WORD WAS RIGHT", TextOf("Wrong Word Text"));
        Assert.Equal(gm.GetCorrectWord().ToUpper(), TextOf("Wrong Word"));
        Assert.False(Find<UnityEngine.UI.Text>("Correct Word").enabled);
    }

    [Fact]
    public void TenthRightAnswerShowsNextStageSavesHighStageAndGoesBackToPlaying()
    {
        ChWords();
        Program.Start();
        Program.Click("Play");
        // Ten right answers pass through Next_Stage, whose header shows Stage 2, and then come
        // back to Playing.
        for (int i = 0; i < 10; i++)
        {
            Answer(true);
        }
        Assert.Contains("=== Next_Stage ===\nStage: Stage 2", output.ToString());
        Assert.Equal("Playing", Scene);
        Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("highStage"));
        Assert.Equal(2, Find<StageManager>("Levels").GetStage());
    }

    [Fact]
    public void StageSetsTheWordLengthsAskedOfTheDatabase()
    {
        // The words run from four to nine letters, so the served lengths show what each stage asks
        // for: 5 and 6 at stage 1, and 5 to 8 after five more stages.
        CleanWords("bird", "horse", "animal", "chicken", "elephant", "crocodile");
        Program.Start();
        Program.Click("Play");
        Database database = Find<Database>("Database");
        Assert.Equal(new[] { 5, 6 }, database.GetGeneratedWords().Select(word => word.GetWord().Length).Distinct().OrderBy(n => n));
        for (int i = 0; i < 5; i++)
        {
            Find<StageManager>("Levels").ReachNextStage();
        }
        Assert.Equal(new[] { 5, 6, 7, 8 }, database.GetGeneratedWords().Select(word => word.GetWord().Length).Distinct().OrderBy(n => n));
    }

    [Fact]
    public void FailedDatabaseLoadLeavesNoFileSoALaterStartCopiesIt()
    {
        string dataPath = Application.dataPath;
        // An empty data folder makes the first play fail to load the database. The second session
        // keeps the same persistent folder, so it meets whatever that failure left behind.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Program.Start();
        Program.Click("Play");
        Application.dataPath = dataPath;
        string persistent = Application.persistentDataPath;
        NewSession();
        Application.persistentDataPath = persistent;
        Program.Start();
        Program.Click("Play");
        Assert.NotNull(gm.GetCorrectWord());
    }

    [Fact]
    public void WordCheckReadsTheBigDatabase()
    {
        // No clean table is written here, so the check reads the game's own big database.
        Program.Start();
        Program.Click("Play");
        Assert.True(gm.isWordInDB("zebra"));
        Assert.False(gm.isWordInDB("matsh"));
    }

    [Fact]
    public void ChBecomesSh()
    {
        CleanWords("match");
        Program.Start();
        Program.Click("Play");
        bool found = false;
        // Forty draws from "match" must give "matsh" at least once.
        for (int i = 0; i < 40 && !found; i++)
        {
            found = gm.GetWrongWord() == "matsh";
            UnityEngine.Engine.Frame();
            gm.GenerateWord();
        }
        Assert.True(found);
    }

    /// <summary>Always draws the last untried rule, so the rules are tried from 99 down to 0.</summary>
    class LastDraw : System.Random
    {
        /// <summary>
        /// Only this overload is replaced: Next(0, 100) gives 99, and Next(0, 1) gives 0.
        /// </summary>
        public override int Next(int minValue, int maxValue) => maxValue - 1;
    }

    [Fact]
    public void RuleLeftInTheFirstSlotIsTriedToo()
    {
        typeof(GameManager).GetField("rand", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new LastDraw());
        CleanWords("match");
        Program.Start();
        Program.Click("Play");
        // When every draw takes the last slot, the rule in the first slot is tried last, and it
        // must still yield "matsh".
        while (gm.GetWrongWord() == null)
        {
            Engine.Frame();
            gm.GenerateWord();
        }
        Assert.Equal("matsh", gm.GetWrongWord());
    }
}

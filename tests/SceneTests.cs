/*
 * Drives the host's three scenes through button clicks and frames, then checks the texts, sprites
 * and button states they show. Each test opens a scene with Open, reads parts by name through
 * Host.Find, and clicks with Host.Click, which returns false for a hidden or disabled button.
 * Guess enters digits one click at a time, with a frame after each, then presses Send. Host, Time,
 * SceneManager and PlayerPrefs hold static state, so a test sees values left by earlier tests
 * unless it resets them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    private static void Open(int iScene)
    {
        // Start runs inside LoadScene before any frame, so the clock is zeroed first rather than
        // left at an earlier test's time.
        Time.time = 0;
        Host.LoadScene(iScene);
        // One frame at time zero lets Update fill in the shown state before the first assertion.
        Host.Frame(0);
    }

    private static string Shown(string sName)
    {
        // Find gives null when no Text has that name, so a wrong name fails with a null reference,
        // not an assertion.
        return Host.Find<Text>(sName).text;
    }

    private static string Picture(string sName)
    {
        return Host.Find<Image>(sName).sprite.name;
    }

    private static bool Active(string sName)
    {
        return Host.Find<Button>(sName).gameObject.activeSelf;
    }

    private static void Guess(string sDigits)
    {
        foreach (char c in sDigits)
        {
            Assert.True(Host.Click(c.ToString()));
            // Each frame keeps the current time, so entering digits does not move the clock. No
            // frame follows Send, so callers run Host.Frame to see its result.
            Host.Frame(Time.time);
        }
        Assert.True(Host.Click("Send"));
    }

    private static string Wrong()
    {
        // Reversing an answer whose four digits differ moves every digit to another place, so
        // "1234" gives "4321", which scores 0A4B.
        return new string(Shown("answer").Reverse().ToArray());
    }

    [Fact]
    public void EnterGuess()
    {
        Open(0);
        Assert.False(Active("BS") || Active("Send"));
        Host.Click("1");
        Host.Frame(0);
        Assert.Equal("used1", Host.Find<Button>("1").image.sprite.name);
        Assert.False(Host.Click("1"));
        Host.Click("2");
        Host.Frame(0);
        Assert.Equal(new[] { "1", "2", "" }, new[] { Shown("slot1"), Shown("slot2"), Shown("slot3") });
        Assert.True(Active("BS"));
        Assert.False(Active("Send"));
        Host.Click("BS");
        Assert.Equal("", Shown("slot2"));
        Assert.Equal("digit2", Host.Find<Button>("2").image.sprite.name);
        Host.Click("2");
        Host.Click("3");
        Host.Click("4");
        Host.Frame(0);
        Assert.True(Active("Send"));
        Host.Click("5");
        Assert.Equal("1234", string.Concat(Shown("slot1"), Shown("slot2"), Shown("slot3"), Shown("slot4")));
        Assert.True(Host.Find<Button>("5").enabled);
    }

    [Fact]
    public void ScoreGuess()
    {
        Open(0);
        string a = Shown("answer");
        // For answer "1234" this builds "1320": 1 in place, 3 and 2 swapped, and 0 absent, hence
        // 1A2B.
        string sGuess = a.Substring(0, 1) + a[2] + a[1] + "0123456789".First(c => !a.Contains(c));
        Guess(sGuess);
        Host.Frame(0);
        Assert.Equal("1. " + sGuess + " 1A2B", Shown("row1"));
        Assert.Equal("9", Shown("count"));
        Assert.Equal("", Shown("slot1"));
        Assert.False(Active("BS") || Active("Send"));
    }

    [Fact]
    public void SolveCode()
    {
        Open(0);
        // The wrong guess comes first, so the solve lands on the second try.
        Guess(Wrong());
        Guess(Shown("answer"));
        Host.Frame(0);
        string a = Shown("answer");
        Assert.Equal(new[] { "1", "10", "", "100" }, new[] { Shown("success"), Shown("count"), Shown("row1"), Shown("time") });
        Assert.Equal(4, a.Distinct().Count());
        Guess(Wrong());
        Assert.Equal("1. " + Wrong() + " 0A4B", Shown("row1"));
        Assert.Equal("9", Shown("count"));
        Guess(Shown("answer"));
        Host.Frame(0);
        Assert.Equal("120", Shown("time"));
        Guess(Shown("answer"));
        Host.Frame(0);
        Assert.Equal(new[] { "3", "120" }, new[] { Shown("success"), Shown("time") });
    }

    [Fact]
    public void EndOfRound()
    {
        Open(0);
        Guess(Shown("answer"));
        for (int i = 0; i < 10; i++)
        {
            Guess(Wrong());
        }
        Host.Frame(0);
        Assert.NotNull(Host.Find<AppEx07B>("AppEx07B"));
        Assert.Equal("1", Shown("success"));

        Open(0);
        // At 59.75 seconds the guessing scene is still up; the frame at 60 asks for the next
        // scene, which Frame builds right after Update.
        Host.Frame(59.75f);
        Assert.NotNull(Host.Find<AppEx06>("AppEx06"));
        Host.Frame(60);
        Assert.NotNull(Host.Find<AppEx07B>("AppEx07B"));
        Assert.Equal("0", Shown("success"));
    }

    [Fact]
    public void RankBySolves()
    {
        int[] iSolves = { 0, 1, 3, 4, 6, 7 };
        string[] sRanks = { "rank0", "rank1", "rank1", "rank2", "rank2", "rank3" };
        for (int i = 0; i < iSolves.Length; i++)
        {
            // The count is stored before Open, so it is in place when the scene is built and
            // started.
            PlayerPrefs.SetInt("SuccessTimes", iSolves[i]);
            Open(1);
            Assert.Equal(iSolves[i].ToString(), Shown("success"));
            Assert.Equal(sRanks[i], Picture("rank"));
        }
    }

    [Fact]
    public void ReplayAndExit()
    {
        Open(0);
        Guess(Shown("answer"));
        Host.Frame(100);
        // Replay only records the asked scene. The frame at 518 builds it after Update, and the
        // frame at 519 runs the new scene's first Update.
        Host.Click("Replay");
        Host.Frame(100);
        Host.Frame(100);
        Assert.Equal(new[] { "10", "0", "60" }, new[] { Shown("count"), Shown("success"), Shown("time") });
        Open(1);
        Host.Click("Exit");
        Assert.True(Application.bQuitAsked);
    }

    [Fact]
    public void SpriteSpeed()
    {
        Open(2);
        Host.Frame(2);
        Assert.Equal("frame2", Picture("image"));
        // A false result shows "-" is hidden or disabled while the speed is at its lower bound of
        // 1.
        Assert.False(Host.Click("-"));
        Host.Click("+");
        Host.Frame(2);
        Assert.Equal("frame2", Picture("image"));
        Host.Frame(3.5f);
        Assert.Equal(new[] { "frame5", "2" }, new[] { Picture("image"), Shown("speed") });
        Assert.True(Active("-"));
        for (int i = 0; i < 3; i++)
        {
            Host.Click("+");
        }
        Host.Frame(3.5f);
        // After four presses the speed is 5, the upper bound, so "+" no longer takes a click.
        Assert.False(Host.Click("+"));
        Host.Frame(15);
        Assert.Equal(new[] { "frame2", "5" }, new[] { Picture("image"), Shown("speed") });
        Host.Click("-");
        Host.Frame(15);
        Assert.Equal("4", Shown("speed"));
        Assert.True(Active("+"));
    }
}

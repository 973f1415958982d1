/*
 * Each test opens the hint dialog with hintBtn and works its watch, no and close buttons through
 * Play scripts. It checks the dialog texts in English and under ja-JP, the arrows locked while the
 * dialog is open, the rewarded-video lines printed, and the hint flags saved, such as 56.
 */
using ChartboostSDK;
using Xunit;

// Hints through the rewarded video.
public class HintTests
{
    [Fact]
    public void WatchingVideosMovesFromOfferToHintToAnswerAndKeepsIt()
    {
        string output = Play.Run(Play.NewGame + "click hintBtn\nshow\nclick MoveBtnLeft\nclick place0Tap1\nclick hint1WatchBtn\nshow\nclick hint2WatchBtn\nshow\nclick hint2CloseBtn\nclick MoveBtnLeft\nshow");
        Assert.Contains("MoveBtnLeft button off\nMoveBtnRight button off\n", output);
        Assert.Contains("HintDlg1 hintDlgBG\nhint1Text \"get free hint?\"\nhint1WatchBtn hintDlgBtn \"Yes\" button\nhint1NoBtn hintDlgBtn \"No thanks\" button\n", output);
        // The place0Tap1 click is not refused, yet flag 29 is still 0 at the end. gameBGM plays
        // again after the video.
        Assert.Contains("> click MoveBtnLeft\ncannot click MoveBtnLeft\n> click place0Tap1\n> click hint1WatchBtn\nrewarded video at Default: watched to the end\nplay gameBGM\n", output);
        Assert.Contains("hint2HintText \"Put the white object", output);
        Assert.Contains("hint2DlgText \"get free answer?\"\nhint2WatchBtn hintDlgBtn \"Yes\" button\nhint2NoBtn hintDlgBtn \"No thanks\" button\n", output);
        Assert.Contains("hint2AnswerText \"Input 4273 to the terminal.\"\nhint2CloseBtn hintDlgBtn \"Close\" button\n", output);
        Assert.Contains("background place3\nMoveBtnLeft button\n", Play.LastShow(output));
        Assert.Equal(0, Play.Flag(29));
        Assert.Equal(2, Play.Flag(56));
        // Flag 56 reaches 2 after both videos, and a later run from the title reopens the dialog
        // straight at the answer.
        string again = Play.Run("click startBtn\nwait 1\nclick hintBtn\nshow", true);
        Assert.Contains("hint2AnswerText \"Input 4273 to the terminal.\"\nhint2CloseBtn", again);
    }

    [Fact]
    public void HintsAreJapaneseUnderJa()
    {
        string output = Play.InCulture("ja-JP", () => Play.Run(Play.NewGame + "click hintBtn\nshow\nclick hint1WatchBtn\nclick hint2WatchBtn\nshow"));
        Assert.Contains("hint1Text \"ヒントを入手しますか？\"\nhint1WatchBtn hintDlgBtn \"見る\" button\nhint1NoBtn hintDlgBtn \"やめておく\" button\n", output);
        Assert.Contains("hint2AnswerText \"端末に、4273を入力。\"\nhint2CloseBtn hintDlgBtn \"閉じる\" button\n", output);
    }

    [Fact]
    public void TheHintFollowsTheFirstUnsolvedPuzzleAndTheDoorWhenAllAreSolved()
    {
        // With the puzzles of flags 51 to 53 solved, the hint is about the dishes. Once flags 54,
        // 19 and 25 are set too, the first dialog only says to open the door and offers Close.
        string output = Play.Run(Play.NewGame + Play.SetFlags(51, 2, 52, 2, 53, 2) + "click hintBtn\nclick hint1WatchBtn\nshow\nclick hint2NoBtn\n" + Play.SetFlags(54, 2, 19, 3, 25, 1) + "click hintBtn\nshow\nclick hint1CloseBtn\nshow");
        Assert.Contains("hint2HintText \"Check the memo and rotate the dishes in order. The terminal has 9 buttons.\"\n", output);
        Assert.Equal(1, Play.Flag(59));
        Assert.Contains("hint1Text \"Open the door and escape!\"\nhint1CloseBtn hintDlgBtn \"Close\" button\n", output);
        Assert.Contains("background place0\nMoveBtnLeft button\nMoveBtnRight button\n", Play.LastShow(output));
    }

    [Fact]
    public void AFailedVideoSaysSoAndClosingGivesControlBack()
    {
        Play.Run(Play.NewGame + "click hintBtn");
        // After failNextRewardedVideo the watch is expected to report that no ad loaded, and flag
        // 56 stays 0. Once the dialog closes, place0Tap1 works again and gives item1.
        Chartboost.failNextRewardedVideo();
        string output = Play.Then("click hint1WatchBtn\nshow\nclick hint1CloseBtn\nclick place0Tap1\nshow");
        Assert.Contains("rewarded video at Default: no ad loaded\n", output);
        Assert.Contains("hint1Text \"Fail to load an ad.\"\nhint1CloseBtn hintDlgBtn \"Close\" button\n", output);
        Assert.Contains("MoveBtnLeft button\nMoveBtnRight button\nitemBox0 item1 button\n", Play.LastShow(output));
        Assert.Equal(0, Play.Flag(56));
    }
}

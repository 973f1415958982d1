/*
 * Checks launch, the title buttons and dialog, the camera fit and the share links by running the
 * host and reading its transcript and live objects. The continue and new-game tests run twice: the
 * first Run leaves a save with the place0Tap1 item taken, and the second passes true to keep it.
 */
using UnityEngine;
using Xunit;

// Start and title.
public class TitleTests
{
    [Fact]
    public void LaunchRequestsTheBannerKeepsAdmobAndSoundAndGoesToTheTitle()
    {
        string output = Play.Run("show");
        // Launch goes init, then the banner request, then title; Admob and SEController outlive
        // the init scene while InitController does not.
        Assert.StartsWith("scene init\nad banner 320x50 at Bottom for YOUR_AD_UNIT_ID\nscene title\n", output);
        Assert.NotNull(GameObject.Find("Admob"));
        Assert.NotNull(GameObject.Find("SEController"));
        Assert.Null(GameObject.Find("InitController"));
        Assert.Contains("startBtn button\nnewGameBtn button\ntweetBtn button\nlineBtn button\n", output);
    }

    [Fact]
    public void NewGameDialogReadsJapaneseUnderJaAndEnglishOtherwise()
    {
        string ja = Play.InCulture("ja-JP", () => Play.Run("click newGameBtn\nshow"));
        // fr-FR stands for any culture other than Japanese and must get the English text.
        string other = Play.InCulture("fr-FR", () => Play.Run("click newGameBtn\nshow"));
        Assert.Contains("ngDlgText \"データを初期化して\\n最初から始めますか？\"", ja);
        Assert.Contains("ngYesBtn hintDlgBtn \"はい\" button", ja);
        Assert.Contains("ngNoBtn hintDlgBtn \"いいえ\" button", ja);
        Assert.Contains("ngDlgText \"Delete save data and\\nplay new game?\"", other);
        Assert.Contains("ngNoBtn hintDlgBtn \"No\" button", other);
    }

    [Fact]
    public void AdjustCameraFitsTheHeightAndNeverGoesUnder960()
    {
        Play.Run("");
        // The expected size is height over width times 640, halved: 1920/1080*640/2 ≈ 568.9. At
        // 1200x1200 the same sum gives 320, under 480, so the size is held at 480, half of 960.
        Assert.Equal(1920f / 1080f * 640f / 2f, Camera.main.orthographicSize, 3);
        Assert.Equal(-10f, Camera.main.transform.position.z);
        Screen.SetResolution(1200, 1200, true);
        DisplayController.AdjustCamera();
        Assert.Equal(480f, Camera.main.orthographicSize);
    }

    [Fact]
    public void ContinueOpensTheGameAfterOneSecondWithTheSave()
    {
        Play.Run(Play.NewGame + "click place0Tap1");
        // After startBtn the title still shows at 0.9 seconds and the game at 1.1.
        string output = Play.Run("click startBtn\nwait 0.9\nshow\nwait 0.2\nshow", true);
        Assert.Contains("> click startBtn\nplay btnSE\n> wait 0.9\n> show\nscene title", output);
        string game = Play.LastShow(output);
        Assert.Contains("scene gameScene\nbackground place0", game);
        Assert.Contains("itemBox0 item1 button", game);
        // place0Tap1 is gone because the saved item was taken there.
        Assert.DoesNotContain("place0Tap1", game);
    }

    [Fact]
    public void NewGameDialogOpensClosesAndDeletesTheSave()
    {
        Play.Run(Play.NewGame + "click place0Tap1");
        // ngNoBtn turns the title buttons back on; ngYesBtn deletes the save, so the new game has
        // place0Tap1 again, an empty box0 and flag 29 at 0.
        string output = Play.Run("click newGameBtn\nshow\nclick ngNoBtn\nshow\nclick newGameBtn\nclick ngYesBtn\nwait 1\nshow", true);
        Assert.Contains("startBtn button off\nnewGameBtn button off\ntweetBtn button\nlineBtn button\nnewGameDlg hintDlgBG\n", output);
        Assert.Contains("> click ngNoBtn\n> show\nscene title\nstartBtn button\nnewGameBtn button\ntweetBtn button\nlineBtn button\n> click newGameBtn", output);
        string game = Play.LastShow(output);
        Assert.Contains("place0Tap1 button", game);
        Assert.Contains("itemBox0 button", game);
        Assert.Equal(0, Play.Flag(29));
    }

    [Fact]
    public void ShareButtonsOpenTheEscapedShareAddress()
    {
        string output = Play.Run("click tweetBtn\nclick lineBtn");
        // [^ ]+ skips the share text; the store URL must follow -+ escaped with lowercase hex.
        Assert.Matches(@"> click tweetBtn\nopen http://twitter\.com/intent/tweet\?text=[^ ]+-\+https%3a%2f%2fplay\.google\.com%2fstore[^ ]+\n", output);
        Assert.Matches(@"> click lineBtn\nopen http://line\.naver\.jp/R/msg/text/\?[^ ]+-\+https%3a%2f%2fplay\.google\.com%2fstore[^ ]+\n", output);
    }
}

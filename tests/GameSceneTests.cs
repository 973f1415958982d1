/*
 * Each test drives the game through Play with a script of click, send, wait and show lines, then
 * checks substrings of the text that comes back. That text holds the echoed commands, the sounds
 * played, scene changes, and show listings of the background and each visible object with its
 * sprite and button state. Saved flags are read through Play.Flag or PlayerPrefs, and components
 * are reached with GameObject.Find. Runs given true begin their script with click startBtn and
 * expect what the earlier run saved.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game scene's parts, sound and animation.
public class GameSceneTests
{
    [Fact]
    public void GameStartsOnPlaceZeroWithTheBgmAndTheKeypadClosed()
    {
        string output = Play.Run(Play.NewGame + "show");
        Assert.Contains("scene gameScene\nplay gameBGM\n", output);
        string shown = Play.LastShow(output);
        Assert.Contains("background place0\nMoveBtnLeft button\nMoveBtnRight button\n", shown);
        Assert.DoesNotContain("MoveBtnCenter", shown);
        Assert.DoesNotContain("Numpad", shown);
        // The pattern takes place and then 1 to 9 or two digits, so any object of places 1 to 99
        // fails the test, while place0 names such as place0Tap0 pass.
        Assert.Empty(Regex.Matches(shown, @"place([1-9]|\d\d)"));
    }

    [Fact]
    public void ArrowsGoWhereThePlaceNamesAndHideWhereItNamesNone()
    {
        // Left from place0 gives place3, and two rights give place1. There place1Tap0 opens
        // place5, where only the centre arrow shows, and it leads back to place1.
        string output = Play.Run(Play.NewGame + "click MoveBtnLeft\nshow\nclick MoveBtnRight\nclick MoveBtnRight\nshow\nclick place1Tap0\nclick MoveBtnLeft\nshow\nclick MoveBtnCenter\nshow");
        Assert.Contains("> show\nscene gameScene\nbackground place3\nMoveBtnLeft button\nMoveBtnRight button\n", output);
        Assert.Contains("> show\nscene gameScene\nbackground place1\nMoveBtnLeft button\nMoveBtnRight button\n", output);
        Assert.Contains("> click MoveBtnLeft\ncannot click MoveBtnLeft\n> show\nscene gameScene\nbackground place5\nMoveBtnCenter button\n", output);
        Assert.Contains("background place1", Play.LastShow(output));
    }

    [Fact]
    public void TapAreaRunsTheCurrentPlacesGimmick()
    {
        string output = Play.Run(Play.NewGame + "click place0Tap0\nshow");
        Assert.Contains("background place4", Play.LastShow(output));
    }

    [Fact]
    public void ItemsFillTheFirstFreeBoxAreSelectedUsedAndKept()
    {
        // The first run takes item0 at place28 and item1 at place0, then selects box 1. The second
        // run expects both items back in boxes 0 and 1, but with no selection.
        Play.Run(Play.NewGame + "click MoveBtnLeft\nclick place3Tap1\nclick place28Tap0\nclick MoveBtnCenter\nclick MoveBtnRight\nclick place0Tap1\nclick itemBox1\nshow");
        string output = Play.Run("click startBtn\nwait 1\nshow\nclick itemBox0\nshow\nclick place0Tap0\nclick place4Tap0\nshow", true);
        Assert.Contains("itemBox0 item0 button\nitemBox1 item1 button\nitemBox2 button", output);
        Assert.Contains("itemBox0 item0select button\nitemBox1 item1 button", output);
        // Using item0 on the place4 lock empties box 0 while item1 stays in box 1, and the
        // selected number falls back to -1.
        Assert.Contains("itemBox0 button\nitemBox1 item1 button", Play.LastShow(output));
        Assert.Equal(-1, GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo);
    }

    [Fact]
    public void FlagsAreKeptAtOnceAndANewGameStartsFromZero()
    {
        Play.Run(Play.NewGame + "click place0Tap1");
        // Substring(9) drops the nine characters of flagNo29=, and the file is read straight after
        // the tap.
        Assert.Equal("1", System.IO.File.ReadAllLines(PlayerPrefs.path).Single(l => l.StartsWith("flagNo29=")).Substring(9));
        Play.Run("click startBtn\nwait 1", true);
        Assert.Equal(1, Play.Flag(29));
        Play.Run(Play.NewGame, true);
        Assert.Equal(0, Play.Flag(29));
    }

    [Fact]
    public void RightCodeSavesItsFlagAndClosesAndMovesOneSecondLater()
    {
        // With flag 4 at 1 the place4 lock is already open, so its tap opens the keypad. Digits 4,
        // 2 and 7 then show newest first in numDisp0, and 3 completes 4273.
        string output = Play.Run(Play.NewGame + Play.SetFlags(4, 1) + "click place0Tap0\nclick place4Tap0\nclick numBtn4\nclick numBtn2\nclick numBtn7\nshow\nclick numBtn3\nclick numOkBtn\nshow\nclick numBtn1\nwait 1\nshow");
        Assert.Contains("numDisp0 numpadNumDisp7\nnumDisp1 numpadNumDisp2\nnumDisp2 numpadNumDisp4\nnumDisp3 numpadNumDisp0\n", output);
        // OK plays correct2 at once and turns the buttons off, so a further digit is refused. Flag
        // 51 is saved, and place0 returns only after the one-second wait.
        Assert.Contains("> click numOkBtn\nplay correct2\n> show", output);
        Assert.Contains("numBtn9 numpadBtn8 button off\n", output);
        Assert.Contains("numGood numpadNumDispGood\nnumOkBtn numpadNumBtnOK button off\n", output);
        Assert.Contains("> click numBtn1\ncannot click numBtn1\n", output);
        Assert.Equal(1, Play.Flag(51));
        Assert.Contains("background place0\nMoveBtnLeft button\n", Play.LastShow(output));
        Assert.DoesNotContain("Numpad", Play.LastShow(output));
    }

    [Fact]
    public void DoorImageDisablesTheArrowsAndItsCloseEndsTheGameForDoorZero()
    {
        // Door image 1 turns both arrows off, and a click on it closes it and gives them back. For
        // door 0 the click ends the game at the title with flag 29 reset.
        string output = Play.Run(Play.NewGame + "click place0Tap1\nsend MainUI ShowDoorOpenImg 1\nshow\nclick MoveBtnLeft\nclick doorOpenImg\nshow\nsend MainUI ShowDoorOpenImg 0\nshow\nclick doorOpenImg\nshow");
        Assert.Contains("MoveBtnLeft button off\nMoveBtnRight button off\ndoorOpenImg doorImg1 button\nopenText openText1\n", output);
        Assert.Contains("> click MoveBtnLeft\ncannot click MoveBtnLeft\n> click doorOpenImg\n> show\nscene gameScene\nbackground place0\nMoveBtnLeft button\nMoveBtnRight button\nitemBox0 item1", output);
        Assert.Contains("doorOpenImg doorImg0 button\nopenText openText0\n", output);
        Assert.Contains("> click doorOpenImg\nscene title\n", output);
        Assert.Equal(0, PlayerPrefs.GetInt("flagNo29"));
    }

    [Fact]
    public void DoorAfterCodeFourStopsTheBgmAndTheClearDialogReturnsToTheTitle()
    {
        // Flag 3 at 4 lets place3Tap3 reach place25, whose Tap1 opens the clear scene. Closing its
        // dialog reaches the title with the BGM stopped and flag 29 at 0.
        string output = Play.Run(Play.NewGame + Play.SetFlags(3, 4, 25, 1, 29, 1) + "click MoveBtnLeft\nclick place3Tap3\nclick place25Tap1\nshow\nclick clearCloseBtn\nshow");
        Assert.Contains("> click place25Tap1\nscene gameClear\n> show\nscene gameClear\nclearDlg\nclearText clearText\nclearCloseBtn button\n", output);
        Assert.Contains("> click clearCloseBtn\nscene title\n", output);
        Assert.False(GameObject.Find("SoundController").GetComponents<AudioSource>()[0].isPlaying);
        Assert.Equal(0, PlayerPrefs.GetInt("flagNo29"));
    }

    [Fact]
    public void SoundControllerPlaysOnIdleSourcesAndKeepsTheSameBgm()
    {
        string se = string.Concat(Enumerable.Repeat("send SoundController PlaySE cancel2\n", 18));
        string output = Play.Run(Play.NewGame + "send SoundController PlayBGM gameBGM\n" + se + "wait 1\nsend SoundController PlaySE cancel2\nsend SoundController StopSE\nsend SoundController PauseBGM\nsend SoundController StopBGM\nsend SoundController PlayBGM gameBGM");
        // Game start plays gameBGM once. A PlayBGM of the clip already playing adds nothing, and
        // only the one after StopBGM plays, giving 2. Of the 19 SE requests, 18 are expected to
        // play.
        Assert.Equal(2, Regex.Matches(output, "play gameBGM").Count);
        Assert.Equal(18, Regex.Matches(output, "play cancel2").Count);
        AudioSource[] sources = GameObject.Find("SoundController").GetComponents<AudioSource>();
        Assert.True(sources[0].isPlaying);
        Assert.All(sources.Skip(1), s => Assert.Null(s.clip));
        SoundController.Instance.volume.Mute = true;
        SoundController.Instance.volume.SE = 0.5f;
        // The volume settings are checked only after a wait 0 step. Mute reaches every source, and
        // the SE level reaches all but source 0, which carries the BGM.
        Play.Then("wait 0");
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.All(sources.Skip(1), s => Assert.Equal(0.5f, s.volume));
    }

    [Fact]
    public void SeControllerFadesOutFadesInLoopsAndEnds()
    {
        // The third FadeOutSE argument delays the fade. The volume is still 1 at 0.4 s, near half
        // at 1.0 s in a 1 s fade begun at 0.5 s, and 0 with the clip cleared by 1.6 s.
        Play.Run(Play.NewGame + "send SEController FadeOutSE correct2 1 0.5\nwait 0.4");
        AudioSource source = GameObject.Find("SEController").GetComponent<AudioSource>();
        Assert.Equal(1f, source.volume);
        Play.Then("wait 0.6");
        Assert.InRange(source.volume, 0.4f, 0.6f);
        Play.Then("wait 0.6");
        Assert.Equal(0f, source.volume);
        Assert.Null(source.clip);
        Play.Then("send SEController FadeInSE cancel2 1\nwait 0.5");
        Assert.InRange(source.volume, 0.4f, 0.6f);
        Play.Then("wait 0.6\nsend SEController SEend\nsend SEController LoopSE switch1 0.3\nsend SEController LoopSE cancel2 0.7\nwait 2");
        // A second LoopSE sent while one loops keeps the first clip, switch1, but takes the new
        // volume 0.7.
        Assert.Equal("switch1", source.clip.name);
        Assert.True(source.isPlaying);
        Assert.Equal(0.7f, source.volume);
        Play.Then("send SEController SEend");
        Assert.Null(source.clip);
        // A fade started while the other runs takes the channel over.
        Play.Then("send SEController FadeOutSE correct2 1\nwait 0.5\nsend SEController FadeInSE cancel2 1\nwait 1.2");
        Assert.Equal("cancel2", source.clip.name);
        Assert.Equal(1f, source.volume);
        // A 2 s fade-in stands at a quarter after 0.5 s, yet the fade-out then reaches about 0.5
        // after half its second, so it starts from full volume and not from the fade-in's level.
        Play.Then("send SEController FadeInSE switch1 2\nwait 0.5\nsend SEController FadeOutSE correct2 1\nwait 0.5");
        Assert.Equal("correct2", source.clip.name);
        Assert.InRange(source.volume, 0.4f, 0.6f);
    }

    [Fact]
    public void SetDefClearsTheAnimatorsAnimStart()
    {
        Play.Run(Play.NewGame);
        Animator animator = GameObject.Find("place16Anim").GetComponent<Animator>();
        animator.SetBool("animStart", true);
        Play.Then("send place16Anim setDef");
        Assert.False(animator.GetBool("animStart"));
    }
}

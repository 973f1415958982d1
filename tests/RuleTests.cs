/*
 * Plays the game through Play with scripted commands and checks the printed transcript, the save
 * file and flag values. Most tests begin with Play.NewGame and then drive the keypad, the item
 * boxes or the command parser. Results are read both from the output and from live objects such as
 * FlagController and ItemBoxes.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The whole game, and the rules, branches and error paths the game rests on.
public class RuleTests
{
    /// <summary>
    /// Sets flag 4 to 1, then taps place0Tap0 and place4Tap0; the keypad tests append this after
    /// Play.NewGame so the numBtn keys can be clicked.
    /// </summary>
    private const string Keypad0 = "send FlagController saveFlag 4 1\nclick place0Tap0\nclick place4Tap0\n";

    [Fact]
    public void TheWholeGamePlaysFromNewGameToTheClearSceneAndBack()
    {
        // The relative path is resolved against the current directory.
        string output = Play.Run(File.ReadAllText("WholeGame.txt"));
        Assert.DoesNotContain("cannot click", output);
        Assert.DoesNotContain("error", output);
        Assert.Contains("> click place25Tap1\nscene gameClear\n> show\nscene gameClear\nclearDlg\nclearText clearText\nclearCloseBtn button\n> click clearCloseBtn\nscene title\n", output);
        // Reaching the clear scene leaves the save file empty.
        Assert.Empty(File.ReadAllText(PlayerPrefs.path));
    }

    [Fact]
    public void AWrongOrShortCodePlaysCancelAndClears()
    {
        // 4-2-7-4 is four digits but wrong, and a lone 4 is short; each OK plays cancel2, the show
        // between them finds all four displays back at 0, and flag 51 stays 0.
        string output = Play.Run(Play.NewGame + Keypad0 + "click numBtn4\nclick numBtn2\nclick numBtn7\nclick numBtn4\nclick numOkBtn\nshow\nclick numBtn4\nclick numOkBtn");
        Assert.Contains("> click numOkBtn\nplay cancel2\n> show", output);
        Assert.Contains("numDisp0 numpadNumDisp0\nnumDisp1 numpadNumDisp0\nnumDisp2 numpadNumDisp0\nnumDisp3 numpadNumDisp0\n", output);
        Assert.EndsWith("> click numOkBtn\nplay cancel2\n", output);
        Assert.Equal(0, Play.Flag(51));
    }

    [Fact]
    public void AnEighthPressStartsTheCodeOver()
    {
        // Seven 9s fill the entry, so the eighth press, 4, starts over in numDisp0; 4-2-7-3 then
        // sets flag 51.
        string output = Play.Run(Play.NewGame + Keypad0 + "click numBtn9\nclick numBtn9\nclick numBtn9\nclick numBtn9\nclick numBtn9\nclick numBtn9\nclick numBtn9\nclick numBtn4\nshow\nclick numBtn2\nclick numBtn7\nclick numBtn3\nclick numOkBtn");
        Assert.Contains("numDisp0 numpadNumDisp4\nnumDisp1 numpadNumDisp0\n", output);
        Assert.Equal(1, Play.Flag(51));
    }

    [Fact]
    public void FullBoxesRefuseAnItemAndThePlaceKeepsIt()
    {
        string output = Play.Run(Play.NewGame + string.Concat(Enumerable.Repeat("send ItemBoxes itemGet 2\n", 8)) + "click place0Tap1\nsend ItemBoxes itemGet 3\nshow");
        // Each of the eight itemGet calls prints = True, and the ninth item then gets False.
        Assert.Equal(8, Regex.Matches(output, "= True").Count);
        Assert.Contains("> send ItemBoxes itemGet 3\n= False\n", output);
        Assert.Contains("place0Tap1 button\n", Play.LastShow(output));
        Assert.Equal(0, Play.Flag(29));
    }

    [Fact]
    public void AnEmptyBoxClearsTheSelection()
    {
        string output = Play.Run(Play.NewGame + "click place0Tap1\nclick itemBox0\nclick itemBox1\nshow");
        Assert.Contains("itemBox0 item1 button\nitemBox1 button\n", Play.LastShow(output));
        Assert.Equal(-1, GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo);
    }

    [Fact]
    public void ATapBehindTheKeypadDoesNothingAndItsArrowsAreDisabled()
    {
        // While the keypad is open, the tap on place4Tap0 keeps the entered 4 and MoveBtnCenter
        // cannot be clicked; after numCloseBtn the same arrow works and the last show is back on
        // place0.
        string output = Play.Run(Play.NewGame + Keypad0 + "click numBtn4\nclick place4Tap0\nclick MoveBtnCenter\nshow\nclick numCloseBtn\nclick MoveBtnCenter\nshow");
        Assert.Contains("> click MoveBtnCenter\ncannot click MoveBtnCenter\n", output);
        Assert.Contains("numDisp0 numpadNumDisp4\n", output);
        Assert.Contains("background place0\n", Play.LastShow(output));
    }

    [Fact]
    public void AWrongCommandOrNameSaysWhatWasWrongAndTheGameGoesOn()
    {
        string output = Play.Run("jump\nclick nothing\nsend Title nothing\nwait soon\nclick newGameDlg\nclick newGameBtn\nshow");
        Assert.Contains("> jump\nunknown command: use click NAME, wait SECONDS, send NAME METHOD [ARG...] or show\n", output);
        Assert.Contains("> click nothing\nerror: no object named nothing\n", output);
        Assert.Contains("> send Title nothing\nno method nothing with 0 arguments on Title\n", output);
        // Only the prefix is checked, since the rest is the parse error's message.
        Assert.Contains("> wait soon\nerror: ", output);
        Assert.Contains("> click newGameDlg\ncannot click newGameDlg\n", output);
        Assert.Contains("newGameDlg hintDlgBG\n", Play.LastShow(output));
    }
}

/*
 * Each test walks through one place or a chain of places with Play scripts, often presetting
 * progress flags with Play.SetFlags. It checks where each tap area or arrow leads, the sprites and
 * tap areas a show lists, the sounds played, and the flags and items left afterwards. Items come
 * from send ItemBoxes itemGet or from tap areas, are selected by clicking their box, and once
 * spent leave that box listed empty. Counting a sound's matches over the whole output checks that
 * an animation plays only once.
 */
using System.Text.RegularExpressions;
using Xunit;

// The places and their puzzles.
public class PlaceTests
{
    [Fact]
    public void Place0GivesItemOneAndPlaysTheSofaOnceAfterCodeZero()
    {
        // With flag 51 at 1, entering place0 plays futon-dive1, and half a second later an
        // animation frame shows. A second after that fireworks2 plays and Tap2 appears.
        // Re-entering leaves a single futon-dive1 and flag 51 at 2, and Tap2 leads to place9.
        string output = Play.Run(Play.NewGame + "click place0Tap1\n" + Play.SetFlags(51, 1) + "click MoveBtnLeft\nclick MoveBtnRight\nwait 0.5\nshow\nwait 1\nshow\nclick MoveBtnLeft\nclick MoveBtnRight\nclick place0Tap2\nshow");
        Assert.Contains("> click MoveBtnRight\nplay futon-dive1\n", output);
        Assert.Contains("place0Diff3 place0ani8\nplace0Tap0 button\n", output);
        Assert.Contains("> wait 1\nplay fireworks2\n", output);
        Assert.Contains("place0Diff2 place0diff2\nplace0Tap2 button\n> click", output);
        Assert.Single(Regex.Matches(output, "futon-dive1"));
        Assert.Equal(2, Play.Flag(51));
        Assert.Equal(1, Play.Flag(29));
        Assert.Contains("background place9", Play.LastShow(output));
    }

    [Fact]
    public void Place1DrawsTheBoxPlaysTheShelfOnceAndLeadsOn()
    {
        // With flag 30 at 2, place1 shows diff3 and Tap0 leads to place5. Once flags 8 and 53 are
        // set, re-entering plays the shelf once and all four tap areas show. Tap0 then reaches
        // place22, while Tap1, Tap2 and Tap3 reach places 8, 17 and 18.
        string output = Play.Run(Play.NewGame + Play.SetFlags(30, 2) + "click MoveBtnRight\nshow\nclick place1Tap0\nshow\n" + Play.SetFlags(8, 1, 53, 1) + "click MoveBtnCenter\nwait 2\nshow\nclick place1Tap0\nshow\nclick MoveBtnCenter\nclick place1Tap1\nshow\nclick MoveBtnCenter\nclick place1Tap2\nshow\nclick MoveBtnCenter\nclick place1Tap3\nshow");
        Assert.Contains("place1Diff1 place1diff3\nplace1Tap0 button\nplace1Tap1 button\n> click", output);
        Assert.Contains("background place5", output);
        Assert.Single(Regex.Matches(output, "futon-dive1"));
        Assert.Contains("place1Diff1 place1diff7\nplace1Diff2 place1diff9\nplace1Diff3 place1diff10\nplace1Tap0 button\nplace1Tap1 button\nplace1Tap2 button\nplace1Tap3 button\n", output);
        Assert.Contains("background place22", output);
        Assert.Contains("background place8", output);
        Assert.Contains("background place17", output);
        Assert.Contains("background place18", Play.LastShow(output));
        Assert.Equal(2, Play.Flag(53));
        Assert.Equal(1, Play.Flag(55));
    }

    [Fact]
    public void Place2PlaysTheTvOnceAndLeadsToTheDiaryTvAndBox()
    {
        // Before flag 54 is set, place2's taps 0, 3 and 2 lead to places 6, 26 and 8, and place8
        // shows only its centre arrow. After the TV plays once, Tap3 is refused, Tap0 leads to
        // place24 and Tap1 to place19.
        string output = Play.Run(Play.NewGame + "click MoveBtnLeft\nclick MoveBtnLeft\nclick place2Tap0\nshow\nclick MoveBtnCenter\nclick place2Tap3\nshow\nclick MoveBtnCenter\nclick place2Tap2\nshow\nclick MoveBtnCenter\n" + Play.SetFlags(54, 1) + "click MoveBtnLeft\nclick MoveBtnRight\nwait 2\nclick place2Tap3\nclick place2Tap0\nshow\nclick MoveBtnCenter\nclick place2Tap1\nshow");
        Assert.Contains("background place6", output);
        Assert.Contains("background place26", output);
        Assert.Contains("background place8\nMoveBtnCenter button\n", output);
        Assert.Equal(0, Play.Flag(55));
        Assert.Single(Regex.Matches(output, "futon-dive1"));
        Assert.Contains("> click place2Tap3\ncannot click place2Tap3\n", output);
        Assert.Contains("background place24", output);
        Assert.Contains("background place19", Play.LastShow(output));
        Assert.Equal(2, Play.Flag(54));
    }

    [Fact]
    public void Place3TearsThePaperWithTheKnifeAndLeadsOn()
    {
        // Place3's Tap0 and Tap1 lead to places 7 and 28. With the knife, item10, selected,
        // place3Tap3 tears the paper in four steps: diffs 4 to 7 appear, flag 3 climbs to 4 and
        // the knife's box empties. A further tap then leads to place25.
        string output = Play.Run(Play.NewGame + "click MoveBtnLeft\nclick place3Tap0\nshow\nclick MoveBtnCenter\nclick place3Tap1\nshow\nclick MoveBtnCenter\nclick place3Tap3\nsend ItemBoxes itemGet 10\nclick itemBox0\nclick place3Tap3\nclick place3Tap3\nclick place3Tap3\nshow\nclick place3Tap3\nshow\nclick place3Tap3\nshow");
        Assert.Contains("background place7", output);
        Assert.Contains("background place28", output);
        Assert.Equal(4, Regex.Matches(output, "paper-tear2").Count);
        Assert.Contains("place3Diff4 place3diff4\nplace3Diff5 place3diff5\nplace3Diff6 place3diff6\n", output);
        Assert.Contains("itemBox0 button\n", output);
        Assert.Contains("place3Diff7 place3diff7\n", output);
        Assert.Equal(4, Play.Flag(3));
        Assert.Contains("background place25", Play.LastShow(output));
    }

    [Fact]
    public void Place3PlaysTheFridgeOnceAfterCodeOneAndLeadsTo13()
    {
        // Flags 28 and 52 at 1 start the fridge on entering place3. Afterwards Tap1 is refused,
        // Tap2 and Tap3 show, flag 52 is 2, and Tap2 leads to place13.
        string output = Play.Run(Play.NewGame + Play.SetFlags(28, 1, 52, 1) + "click MoveBtnLeft\nwait 2\nshow\nclick place3Tap1\nclick place3Tap2\nshow");
        Assert.Contains("place3Diff2 place3diff2\nplace3Tap2 button\nplace3Tap3 button\n> click place3Tap1\ncannot click place3Tap1", output);
        Assert.Equal(2, Play.Flag(52));
        Assert.Contains("background place13", Play.LastShow(output));
    }

    [Fact]
    public void LocksOpenWithTheirItemsThenOpenTheirKeypads()
    {
        // Items 0, 2, 3 and 4 fill boxes 0 to 3 and open the locks of places 4, 7, 5 and 6. At
        // place4 a tap without the item prints nothing, while a tap with it plays key-in1 and sets
        // the lock's flag to 1. The next tap opens the keypad.
        string output = Play.Run(Play.NewGame + "send ItemBoxes itemGet 0\nsend ItemBoxes itemGet 2\nsend ItemBoxes itemGet 3\nsend ItemBoxes itemGet 4\n"
            + "click place0Tap0\nclick place4Tap0\nclick itemBox0\nclick place4Tap0\nclick place4Tap0\nshow\nclick numCloseBtn\nclick MoveBtnCenter\nclick MoveBtnLeft\n"
            + "click place3Tap0\nclick itemBox1\nclick place7Tap0\nclick place7Tap0\nclick numCloseBtn\nclick MoveBtnCenter\nclick MoveBtnRight\nclick MoveBtnRight\n"
            + "click place1Tap0\nclick itemBox2\nclick place5Tap0\nclick place5Tap0\nclick numCloseBtn\nclick MoveBtnCenter\nclick MoveBtnRight\n"
            + "click place2Tap0\nclick itemBox3\nclick place6Tap0\nclick place6Tap0\nshow");
        Assert.Contains("> click place4Tap0\n> click itemBox0\n> click place4Tap0\nplay key-in1\n", output);
        Assert.Contains("place4Diff0 place4diff0\nplace4Tap0 button\n", output);
        Assert.Contains("Numpad numpadBG\n", output);
        Assert.Equal(4, Regex.Matches(output, "play key-in1").Count);
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { Play.Flag(4), Play.Flag(7), Play.Flag(5), Play.Flag(6) });
        Assert.Contains("itemBox0 button\nitemBox1 button\nitemBox2 button\nitemBox3 button\n", Play.LastShow(output));
        Assert.Contains("Numpad numpadBG\n", Play.LastShow(output));
    }

    [Fact]
    public void Place8TurnsTheBoxOpensItWithItemOneAndReturnsWhereYouCameFrom()
    {
        // Five taps on place8 turn the box to diff1. Item1 then opens it with key-in1, and the
        // next tap plays futon-dive1, leaving flags 8 and 30 at 1 and 2. The centre arrow returns
        // to whichever of place1 or place2 led in.
        string output = Play.Run(Play.NewGame + "click MoveBtnRight\nclick place1Tap1\nclick place8Tap0\nclick place8Tap0\nclick place8Tap0\nclick place8Tap0\nclick place8Tap0\nshow\nsend ItemBoxes itemGet 1\nclick itemBox0\nclick place8Tap0\nshow\nclick place8Tap0\nshow\nclick MoveBtnCenter\nclick MoveBtnRight\nclick place2Tap2\nclick MoveBtnCenter\nshow");
        Assert.Contains("place8Diff0 place8diff1\n", output);
        Assert.Contains("play key-in1\n> show", output);
        Assert.Contains("place8Diff0 place8diff5\n", output);
        Assert.Contains("> click place8Tap0\nplay futon-dive1\n> show", output);
        Assert.Contains("place8Diff0 place8diff6\n", output);
        Assert.Equal(1, Play.Flag(8));
        Assert.Equal(2, Play.Flag(30));
        Assert.Contains("background place2", Play.LastShow(output));
    }

    [Fact]
    public void ViewsOpenAndCloseGiveItemsAndShowTheirBackgrounds()
    {
        // From place0, the views of places 9 to 12 give item2 and item5 and set flags 10 and 12.
        // Place9Tap3 opens place21 with only a centre arrow, and from place2 the TV's place24
        // leads on to places 20 and 19.
        string output = Play.Run(Play.NewGame + Play.SetFlags(51, 2, 54, 2) + "click MoveBtnLeft\nclick MoveBtnRight\nclick place0Tap2\nclick place9Tap0\nclick place10Tap0\nclick place10Tap1\nshow\nclick place10Tap2\nclick place10Tap3\nclick place11Tap0\nclick place11Tap1\nshow\nclick place11Tap3\nclick place11Tap4\nclick MoveBtnCenter\nclick place9Tap2\nclick place12Tap0\nclick place12Tap1\nclick place9Tap3\nshow\n"
            + "click MoveBtnCenter\nclick MoveBtnCenter\nclick MoveBtnLeft\nclick MoveBtnLeft\nclick place2Tap0\nclick place24Tap1\nshow\nclick place24Tap2\nclick place24Tap0\nshow\nclick MoveBtnCenter\nclick place24Tap3\nshow");
        Assert.Contains("place10Diff0 place10diff0\nplace10Tap2 button\nplace10Tap3 button\n", output);
        Assert.Contains("place11Diff0 place11diff0\nplace11Diff1 place11diff1\nplace11Diff2 place11diff2\nplace11Tap3 button\n", output);
        Assert.Contains("itemBox0 item2 button\nitemBox1 item5 button\n", output);
        Assert.Contains("background place21\nMoveBtnCenter button\n", output);
        Assert.Contains("place24Diff0 place24diff0\nplace24Tap2 button\n", output);
        Assert.Contains("background place20", output);
        Assert.Contains("background place19", Play.LastShow(output));
        Assert.Equal(1, Play.Flag(10));
        Assert.Equal(1, Play.Flag(12));
    }

    [Fact]
    public void Place13OpensTheFridgeWithItemFiveAndGivesItemThree()
    {
        // Item5 opens place13's Tap1 with key-in1, and Tap2 then puts item3 into the freed box 0.
        // Tap0 and Tap3 lead to places 14 and 23, and Tap1 now plays refrigerator-open1 and leads
        // to place15.
        string output = Play.Run(Play.NewGame + Play.SetFlags(52, 2) + "click MoveBtnLeft\nclick place3Tap2\nclick place13Tap1\nsend ItemBoxes itemGet 5\nclick itemBox0\nclick place13Tap1\nclick place13Tap2\nshow\nclick place13Tap0\nshow\nclick MoveBtnCenter\nclick place13Tap3\nshow\nclick MoveBtnCenter\nclick place13Tap1\nshow");
        Assert.Contains("> click place13Tap1\nplay key-in1\n", output);
        Assert.Contains("itemBox0 item3 button\n", output);
        Assert.Contains("background place14", output);
        Assert.Contains("background place23", output);
        Assert.Contains("> click place13Tap1\nplay refrigerator-open1\n> show\nscene gameScene\nbackground place15", output);
        Assert.Equal(1, Play.Flag(13));
        Assert.Equal(1, Play.Flag(38));
    }

    [Fact]
    public void Places15And16GiveItemsAndKeepThemInTheFourSlots()
    {
        // Place15's three taps and place16Tap0 put items 6, 8, 9 and 7 into the four boxes in that
        // order. Item6 spent on place16Tap1 empties box 0. After place15Tap0 and place16Tap1, the
        // last show has item6 in box 0 again, with flag 34 at 0.
        string output = Play.Run(Play.NewGame + Play.SetFlags(13, 1, 52, 2) + "click MoveBtnLeft\nclick place3Tap2\nclick place13Tap1\nclick place15Tap1\nclick place15Tap2\nclick place15Tap3\nclick place15Tap0\nclick place16Tap0\nclick itemBox0\nclick place16Tap1\nshow\nclick MoveBtnCenter\nshow\nclick place15Tap0\nclick place16Tap1\nshow");
        Assert.Contains("itemBox0 item6 button\nitemBox1 item8 button\nitemBox2 item9 button\nitemBox3 item7 button\n", output);
        Assert.Contains("itemBox0 button\nitemBox1 item8 button", output);
        Assert.Contains("place16Diff1 place16diff1\n", output);
        Assert.Contains("place15Diff3 place15diff3\n", output);
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, new[] { Play.Flag(31), Play.Flag(32), Play.Flag(33), Play.Flag(16), Play.Flag(34) });
        Assert.Contains("itemBox0 item6 button\n", Play.LastShow(output));
    }

    [Fact]
    public void Place17TurnsTheDishesGivesTheKnifeAndLeadsTo27()
    {
        // Flag 39 starts at 6. The place17Tap0 taps play doorknob1 and leave flag 39 at 0, with
        // flags 45 and 17 at 1. Tap6 shows diff49, and Tap7 then Tap8 end at place27 with the
        // knife in box 0.
        string output = Play.Run(Play.NewGame + Play.SetFlags(39, 6, 53, 2) + "click MoveBtnRight\nclick place1Tap2\nclick place17Tap0\nclick place17Tap0\nclick place17Tap6\nshow\nclick place17Tap7\nclick place17Tap8\nshow");
        Assert.Contains("> click place17Tap0\nplay doorknob1\n", output);
        Assert.Contains("place17Diff0 place17diff0\n", output);
        Assert.Contains("place17Diff6 place17diff49\n", output);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { Play.Flag(39), Play.Flag(45), Play.Flag(17) });
        Assert.Contains("itemBox0 item10 button\n", Play.LastShow(output));
        Assert.Contains("background place27", Play.LastShow(output));
    }

    [Fact]
    public void Place18TakesThePaperWithTheKnifeAndGivesItemFourFromTheMicrowave()
    {
        // The knife from itemGet 10 stays in box 0. It tears the paper on place18Tap0, after which
        // the once-refused Tap1 plays microwave-open1, and item4 lands in box 1. Tap5 then Tap3
        // lead to place17.
        string output = Play.Run(Play.NewGame + "send ItemBoxes itemGet 10\nclick MoveBtnRight\nclick place1Tap1\nclick MoveBtnCenter\n" + Play.SetFlags(53, 2) + "click MoveBtnLeft\nclick MoveBtnRight\nclick place1Tap3\nclick place18Tap1\nclick itemBox0\nclick place18Tap0\nclick place18Tap1\nclick place18Tap2\nclick place18Tap4\nshow\nclick place18Tap5\nclick place18Tap3\nshow");
        Assert.Contains("> click place18Tap1\ncannot click place18Tap1\n", output);
        Assert.Contains("> click place18Tap0\nplay paper-tear2\n> click place18Tap1\nplay microwave-open1\n", output);
        Assert.Contains("itemBox1 item4 button\n", output);
        Assert.Contains("place18Diff4 place18diff4\n", output);
        Assert.Equal(new[] { 1, 1 }, new[] { Play.Flag(18), Play.Flag(46) });
        Assert.Contains("background place17", Play.LastShow(output));
    }

    [Fact]
    public void Place19TakesTheTapeAndChecksThreeRounds()
    {
        // After the tape, item11, is used with key-in1, place19Tap2 acts as the check. Straight
        // after the tape it plays only shoulder-touch1. After one Tap0, then two Tap1, then two
        // Tap0, it adds correct2 each time. The three rounds leave flags 47 to 49 at 3, 2 and 1,
        // flag 19 at 3, and no tap area shown.
        string output = Play.Run(Play.NewGame + Play.SetFlags(54, 2) + "send ItemBoxes itemGet 11\nclick MoveBtnLeft\nclick MoveBtnLeft\nclick place2Tap1\nclick place19Tap2\nclick itemBox0\nclick place19Tap2\nclick place19Tap2\nclick place19Tap0\nclick place19Tap2\nclick place19Tap1\nclick place19Tap1\nclick place19Tap2\nclick place19Tap0\nclick place19Tap0\nclick place19Tap2\nshow");
        Assert.Contains("> click place19Tap2\nplay key-in1\n> click place19Tap2\nplay shoulder-touch1\n> click place19Tap0\nplay switch1\n> click place19Tap2\nplay shoulder-touch1\nplay correct2\n", output);
        Assert.Equal(3, Regex.Matches(output, "correct2").Count);
        Assert.Equal(new[] { 3, 2, 1, 3 }, new[] { Play.Flag(47), Play.Flag(48), Play.Flag(49), Play.Flag(19) });
        Assert.Contains("place19Diff2 place19diff16\nplace19Diff3 place19diff17\n", Play.LastShow(output));
        Assert.DoesNotContain("place19Tap", Play.LastShow(output));
    }

    [Fact]
    public void Places27And28GiveTheTapeAndTheKey()
    {
        // Place28Tap0 gives item0, and place27Tap0 gives item11 and then drops out of the show,
        // with flags 28 and 27 set to 1.
        string output = Play.Run(Play.NewGame + Play.SetFlags(53, 2) + "click MoveBtnLeft\nclick place3Tap1\nclick place28Tap0\nshow\nclick MoveBtnCenter\nclick MoveBtnRight\nclick MoveBtnRight\nclick place1Tap2\nclick place17Tap8\nclick place27Tap0\nshow");
        Assert.Contains("itemBox0 item0 button\n", output);
        Assert.Contains("itemBox0 item0 button\nitemBox1 item11 button\n", Play.LastShow(output));
        Assert.DoesNotContain("place27Tap0", Play.LastShow(output));
        Assert.Equal(new[] { 1, 1 }, new[] { Play.Flag(27), Play.Flag(28) });
    }
}

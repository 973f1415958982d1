/*
 * Register maps the four scene names to builder methods, and the engine's scene loader calls the
 * builder for each requested scene. The builders create objects through the Add, Btn and BtnText
 * helpers, assign controller fields directly and connect button onClick listeners to controller
 * methods. The game scene's places are built by reflection, from a class named placeN per row of
 * placeTable, with fields set by name only where that class declares them. The builders run while
 * the engine is loading, so Awake happens after the whole scene exists, and objects left inactive
 * get Awake only when they are first activated.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects with their inspector references and button wiring, as Unity's
/// scene files would (see shared/SCENES.md). The art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// BuildInit turns these names, in this order, into the clips of sound.SE.
    /// </summary>
    private static readonly string[] seNames = { "futon-dive1", "fireworks2", "correct2", "cancel2", "shoulder-touch1", "key-in1", "paper-tear2", "doorknob1", "switch1", "microwave-open1", "refrigerator-open1" };

    // Per place: tap areas, diffs, left, center, right (-1: no arrow).
    private static readonly int[,] placeTable = {
        { 3, 4, 3, -1, 1 }, { 4, 5, 0, -1, 2 }, { 4, 6, 1, -1, 3 }, { 4, 9, 2, -1, 0 },
        { 1, 1, -1, 0, -1 }, { 1, 1, -1, 1, -1 }, { 1, 1, -1, 2, -1 }, { 1, 1, -1, 3, -1 },
        { 1, 1, -1, 1, -1 }, { 4, 0, -1, 0, -1 }, { 4, 2, -1, 9, -1 }, { 5, 3, -1, 9, -1 },
        { 2, 2, -1, 9, -1 }, { 4, 2, -1, 3, -1 }, { 1, 0, -1, 13, -1 }, { 4, 7, -1, 13, -1 },
        { 5, 5, -1, 15, -1 }, { 9, 8, -1, 1, -1 }, { 6, 5, -1, 1, -1 }, { 3, 4, -1, 2, -1 },
        { 1, 0, -1, 24, -1 }, { 1, 0, -1, 9, -1 }, { 1, 0, -1, 1, -1 }, { 1, 0, -1, 13, -1 },
        { 4, 1, -1, 2, -1 }, { 2, 0, -1, 3, -1 }, { 1, 0, -1, 2, -1 }, { 1, 1, -1, 17, -1 },
        { 1, 1, -1, 3, -1 },
    };

    public static void Register()
    {
        // These keys must match the names passed to SceneManager.LoadScene. Host.Start requests
        // "init" first.
        SceneManager.builders["init"] = BuildInit;
        SceneManager.builders["title"] = BuildTitle;
        SceneManager.builders["gameScene"] = BuildGameScene;
        SceneManager.builders["gameClear"] = BuildGameClear;
    }

    private static AudioClip Clip(string _name)
    {
        // With a length of 1, an AudioSource playing this clip reports isPlaying for one second of
        // game time.
        return new AudioClip { name = _name, length = 1 };
    }

    private static T Add<T>(string _name, GameObject _parent = null) where T : Component, new()
    {
        return new GameObject(_name, _parent).AddComponent<T>();
    }

    private static Button Btn(string _name, GameObject _parent, UnityAction _onClick)
    {
        // The Image is added before the Button on the same object. Callers depend on this when
        // they fetch the button's Image with GetComponent, as for the dialog buttons, item boxes
        // and numpad close button.
        Image image = Add<Image>(_name, _parent);
        Button button = image.gameObject.AddComponent<Button>();
        button.onClick.AddListener(_onClick);
        return button;
    }

    private static Text BtnText(string _name, GameObject _parent, UnityAction _onClick)
    {
        // The Text sits on the button's own object, so GetComponent<Image>() on the returned Text
        // reaches the button's background.
        return Btn(_name, _parent, _onClick).gameObject.AddComponent<Text>();
    }

    private static void BuildInit()
    {
        Add<AdmobController>("Admob");
        Add<InitController>("InitController");
        SoundController sound = Add<SoundController>("SoundController");
        sound.SE = seNames.Select(Clip).ToArray();
        // This clip is named with the same string that GamesceneController.Start passes to
        // PlayBGM.
        sound.BGM = new[] { Clip(GamesceneController.bgmName) };
        // SEController gets its own AudioSource on a child of the SoundController object.
        Add<AudioSource>("SEController", sound.gameObject).gameObject.AddComponent<SEController>();
    }

    private static void BuildTitle()
    {
        Add<Camera>("Main Camera");
        TitleController title = Add<TitleController>("Title");
        title.audioSE = title.gameObject.AddComponent<AudioSource>();
        title.btnSE = Clip("btnSE");
        title.startBtn = Btn("startBtn", null, title.startGame);
        title.newGameBtn = Btn("newGameBtn", null, title.showNewGameDlg);
        Btn("tweetBtn", null, title.TweetBtn);
        Btn("lineBtn", null, title.LineBtn);
        title.ngDlgBg = Add<Image>("newGameDlg");
        // The dialog object and its background Image are the same object.
        title.newGameDlg = title.ngDlgBg.gameObject;
        title.ngDlgText = Add<Text>("ngDlgText", title.newGameDlg);
        title.ngDlgBtnYesText = BtnText("ngYesBtn", title.newGameDlg, title.restartGame);
        title.btnYesBg = title.ngDlgBtnYesText.GetComponent<Image>();
        title.ngDlgBtnNoText = BtnText("ngNoBtn", title.newGameDlg, title.closeNgDlg);
        title.btnNoBg = title.ngDlgBtnNoText.GetComponent<Image>();
    }

    private static void BuildGameScene()
    {
        Add<Camera>("Main Camera");
        Add<FlagController>("FlagController");
        GamesceneController game = Add<GamesceneController>("GamesceneController");
        // One shared background renderer is handed to every place.
        GameObject background = Add<SpriteRenderer>("background").gameObject;

        MoveBtnController move = Add<MoveBtnController>("MoveBtn");
        move.leftBtn = Btn("MoveBtnLeft", move.gameObject, game.MoveLeft);
        move.centerBtn = Btn("MoveBtnCenter", move.gameObject, game.MoveCenter);
        move.rightBtn = Btn("MoveBtnRight", move.gameObject, game.MoveRight);

        MainUIManager ui = Add<MainUIManager>("MainUI");
        // The order is left, center, right, matching the three MoveBtn fields.
        ui.moveBtns = new[] { move.leftBtn, move.centerBtn, move.rightBtn };
        ui.doorOpenImg = Btn("doorOpenImg", ui.gameObject, ui.CloseDoorOpenImg).gameObject;
        ui.openText = Add<Image>("openText", ui.doorOpenImg);
        ui.doorOpenImg.SetActive(false);
        ui.doorImgs = new[] { Resources.Load<Sprite>("doorImg0"), Resources.Load<Sprite>("doorImg1") };
        ui.openTexts = new[] { Resources.Load<Sprite>("openText0"), Resources.Load<Sprite>("openText1") };

        ItemController items = Add<ItemController>("ItemBoxes");
        // Each lambda captures its own i, so tapping itemBox3 calls selectBox(3).
        // ItemController.Awake sizes its boxes from this array, so these eight buttons fix the
        // number of item boxes.
        items.itemBoxes = Enumerable.Range(0, 8).Select(i => Btn("itemBox" + i, items.gameObject, () => items.selectBox(i)).GetComponent<Image>()).ToArray();

        HintDlgController hint = BuildHintDlg(ui);
        Btn("hintBtn", null, hint.initialSetUp);

        NumpadController numpad = Add<NumpadController>("Numpad");
        numpad.numpadBG = numpad.gameObject.AddComponent<Image>();
        // Keys are numbered 1 to 9, and each passes its own number to addNum.
        numpad.numpadBtns = Enumerable.Range(1, 9).Select(k => Btn("numBtn" + k, numpad.gameObject, () => numpad.addNum(k))).ToArray();
        numpad.dispNums = Enumerable.Range(0, 7).Select(i => Add<Image>("numDisp" + i, numpad.gameObject)).ToArray();
        numpad.dispGood = Add<Image>("numGood", numpad.gameObject).gameObject;
        numpad.btnOK = Btn("numOkBtn", numpad.gameObject, numpad.checkAns);
        numpad.btnDlgClose = Btn("numCloseBtn", numpad.gameObject, numpad.numpadClose).GetComponent<Image>();
        numpad.mainUIManager = ui;
        numpad.hintDlgController = hint;

        // Every place object exists before any BuildPlace call, so arrows can target later places,
        // such as place 24 from row 20, before those places have scripts.
        game.places = new GameObject[placeTable.GetLength(0)];
        for (int n = 0; n < game.places.Length; n++)
        {
            game.places[n] = new GameObject("place" + n);
        }
        for (int n = 0; n < game.places.Length; n++)
        {
            BuildPlace(n, game, background, numpad.gameObject, hint);
        }

        // This needs place 16's place16 component, which BuildPlace has already added.
        GameObject anim = new GameObject("place16Anim");
        anim.AddComponent<Animator>();
        anim.AddComponent<resetAnimManager>().place16src = game.places[16].GetComponent<place16>();
    }

    private static HintDlgController BuildHintDlg(MainUIManager _ui)
    {
        HintDlgController hint = Add<HintDlgController>("HintDlg");
        hint.mainUIManager = _ui;

        HintDlg1Controller dlg1 = Add<HintDlg1Controller>("HintDlg1", hint.gameObject);
        hint.hintDlg1 = dlg1;
        dlg1.hintDlgController = hint;
        dlg1.dlg1Bg = dlg1.gameObject.AddComponent<Image>();
        dlg1.textDlg = Add<Text>("hint1Text", dlg1.gameObject);
        // The watch button first calls watchVideo1 and then asks the hint controller to show the
        // ad.
        dlg1.textWatch = BtnText("hint1WatchBtn", dlg1.gameObject, () => { dlg1.watchVideo1(); hint.showChartboostAd(); });
        dlg1.textDontwatch = BtnText("hint1NoBtn", dlg1.gameObject, dlg1.closeDlg1);
        dlg1.textDlg1Close = BtnText("hint1CloseBtn", dlg1.gameObject, dlg1.closeDlg1);
        dlg1.btnWatch = dlg1.textWatch.gameObject;
        dlg1.btnDWatch = dlg1.textDontwatch.gameObject;
        dlg1.btnClose = dlg1.textDlg1Close.gameObject;
        dlg1.btnDlg1Yes = dlg1.btnWatch.GetComponent<Image>();
        dlg1.btnDlg1No = dlg1.btnDWatch.GetComponent<Image>();
        dlg1.btnDlg1Close = dlg1.btnClose.GetComponent<Image>();

        hintDlg2Controller dlg2 = Add<hintDlg2Controller>("HintDlg2", hint.gameObject);
        hint.hintDlg2 = dlg2;
        dlg2.hintDlgController = hint;
        dlg2.dlg2Bg = dlg2.gameObject.AddComponent<Image>();
        dlg2.headerHintIcon = Add<Image>("hint2HeaderHint", dlg2.gameObject);
        dlg2.headerHint = dlg2.headerHintIcon.gameObject;
        dlg2.headerAnsIcon = Add<Image>("hint2HeaderAnswer", dlg2.gameObject);
        dlg2.headerAnswer = dlg2.headerAnsIcon.gameObject;
        dlg2.iconHint = Add<Image>("hint2IconHint", dlg2.gameObject).gameObject;
        dlg2.textHint = Add<Text>("hint2HintText", dlg2.gameObject);
        dlg2.hintText = dlg2.textHint.gameObject;
        dlg2.textAnswer = Add<Text>("hint2AnswerText", dlg2.gameObject);
        dlg2.answerText = dlg2.textAnswer.gameObject;
        dlg2.textDlg = Add<Text>("hint2DlgText", dlg2.gameObject);
        dlg2.dlgText = dlg2.textDlg.gameObject;
        dlg2.textWatch = BtnText("hint2WatchBtn", dlg2.gameObject, () => { dlg2.watchVideo2(); hint.showChartboostAd(); });
        dlg2.textDontwatch = BtnText("hint2NoBtn", dlg2.gameObject, dlg2.closeDlg2);
        dlg2.textClose = BtnText("hint2CloseBtn", dlg2.gameObject, dlg2.closeDlg2);
        dlg2.btnWatch = dlg2.textWatch.gameObject;
        dlg2.btnClose1 = dlg2.textDontwatch.gameObject;
        dlg2.btnClose2 = dlg2.textClose.gameObject;
        dlg2.btnDlg2Yes = dlg2.btnWatch.GetComponent<Image>();
        dlg2.btnDlg2No = dlg2.btnClose1.GetComponent<Image>();
        dlg2.btnDlg2Close = dlg2.btnClose2.GetComponent<Image>();

        // The dialogs are hidden only after all their references are wired. Because Load awakes
        // only active objects, their Awake waits until they are first activated.
        dlg1.gameObject.SetActive(false);
        dlg2.gameObject.SetActive(false);
        // Hiding the parent keeps both dialogs inactive in the hierarchy, whatever their own
        // state.
        hint.gameObject.SetActive(false);
        return hint;
    }

    // Place N: component placeN with its objects, diffs, tap areas and arrows.
    private static void BuildPlace(int _no, GamesceneController _game, GameObject _background, GameObject _numpad, HintDlgController _hint)
    {
        GameObject place = _game.places[_no];
        // Each row of placeTable needs a class named placeN in the same assembly as place0.
        Component script = place.AddComponent(typeof(place0).Assembly.GetType("place" + _no));
        GameObject objects = new GameObject("place" + _no + "Objects", place);
        Set(script, "placeNo", _no);
        Set(script, "placeObjects", objects);
        Set(script, "background", _background);
        // Example with row 3, {4, 9, 2, -1, 0}: nine diffs named place3Diff0 to place3Diff8 and
        // four tap areas. The left arrow goes to place 2, there is no center arrow, and the right
        // arrow goes to place 0.
        Set(script, "bgDiffs", Enumerable.Range(0, placeTable[_no, 1]).Select(k => Add<SpriteRenderer>("place" + _no + "Diff" + k, objects).gameObject).ToArray());
        Set(script, "tapAreas", Enumerable.Range(0, placeTable[_no, 0]).Select(k =>
        {
            GameObject tap = null;
            // tap is assigned before the button can be clicked, and the lambda reads the variable
            // at click time, so each tap area hands its own object to doGimmick.
            tap = Btn("place" + _no + "Tap" + k, objects, () => _game.doGimmick(tap)).gameObject;
            return tap;
        }).ToArray());
        string[] arrows = { "left", "center", "right" };
        for (int i = 0; i < arrows.Length; i++)
        {
            // A -1 entry gives null, meaning that arrow has no target.
            GameObject target = placeTable[_no, 2 + i] < 0 ? null : _game.places[placeTable[_no, 2 + i]];
            // Both the ...MovePlaceNo and ...MovePlace fields receive the target place object
            // itself, not its number. Set writes only the one the script declares.
            Set(script, arrows[i] + "MovePlaceNo", target);
            Set(script, arrows[i] + "MovePlace", target);
        }
        // Every script that declares centerMovePlaceNo2 gets place 2.
        Set(script, "centerMovePlaceNo2", _game.places[2]);
        Set(script, "numpad", _numpad);
        Set(script, "hintDlgController", _hint);
    }

    // Sets an inspector field where the place's script has it.
    private static void Set(object _target, string _field, object _value)
    {
        // GetField with no flags finds public fields only. A name the script lacks is skipped
        // without error.
        FieldInfo field = _target.GetType().GetField(_field);
        if (field != null) field.SetValue(_target, _value);
    }

    private static void BuildGameClear()
    {
        Add<Camera>("Main Camera");
        DialogShowText dlg = Add<DialogShowText>("clearDlg");
        dlg.gameObject.AddComponent<Image>();
        dlg.clearText = Add<Image>("clearText", dlg.gameObject).gameObject;
        dlg.clearText.GetComponent<Image>().sprite = Resources.Load<Sprite>("clearText");
        Btn("clearCloseBtn", dlg.gameObject, dlg.Close);
        // The text and dialog are hidden before Open is called.
        dlg.clearText.SetActive(false);
        dlg.gameObject.SetActive(false);
        // The clear animation's event opens the dialog.
        dlg.Open(0);
    }
}

/*
 * Runs a room with a waste bin and a microwave. StartPlace loads the background and five diff
 * sprites, binding diff i to sprite i, and points the move buttons at the neighbouring places. It
 * then hides the diffs and shows either the bin (the flag at placeNo is 0) or the microwave tap
 * (the flag is above 0). doGimmick routes taps by name to six handlers: opening, closing and
 * reopening the microwave, taking the food inside (tracked in flag 46), tearing the bin's paper
 * with selected item 10, and moving to place 17. Whether the microwave is open is held only in
 * which objects are active, never in a flag.
 */
using UnityEngine;

public class place18 : MonoBehaviour {
    // 固有プロパティ
    public int placeNo;

    // 参照プロパティ
    public GameObject placeObjects;
    private Sprite roombg;

    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;
    public GameObject leftMovePlaceNo;    //左矢印クリック時の移り先
    public GameObject centerMovePlaceNo;  //中央矢印クリック時の移り先
    public GameObject rightMovePlaceNo;   //右矢印クリック時の移り先
    /// <summary>
    /// There is one sprite per diff object. StartPlace indexes bgDiffs with the same counter, so
    /// bgDiffs needs at least five entries.
    /// </summary>
    private Sprite[] bgDiffsImg = new Sprite[5];
    private int placeFlagNo;

    /// <summary>
    /// 部屋の初期設定
    /// </summary>
    public void InitialSetup() {
        placeObjects.SetActive(false);
    }

    /// <summary>
    /// 部屋の描画初期設定
    /// </summary>
    public void StartPlace() {
        // 部屋背景画像の貼り付け
        roombg = Resources.Load<Sprite>("roomBG/place18/place18");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            // Each diff gets its fixed sprite right away; after this only visibility changes,
            // never which sprite a diff shows.
            string imgName = "roomBG/place18/place18diff" + ii;
            bgDiffsImg[ii] = Resources.Load<Sprite>(imgName);
            bgDiffs[ii].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[ii];
        }

        // 部屋のオブジェを描画
        placeObjects.SetActive(true);

        // 矢印の設定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        bgDiffs[0].SetActive(false);
        bgDiffs[1].SetActive(false);
        bgDiffs[2].SetActive(false);
        bgDiffs[3].SetActive(false);
        bgDiffs[4].SetActive(false);

        tapAreas[0].SetActive(false);
        tapAreas[1].SetActive(false);
        tapAreas[2].SetActive(false);
        tapAreas[4].SetActive(false);
        tapAreas[5].SetActive(false);

        // A negative flag would leave both the bin and the microwave tap switched off.
        if (placeFlagNo == 0) {
            bgDiffs[0].SetActive(true);
            tapAreas[0].SetActive(true);
        } else if (placeFlagNo > 0) {
            tapAreas[1].SetActive(true);
        }
    }

    /// <summary>
    /// 部屋の終了処理
    /// </summary>
    public void EndPlace() {
        // One loop both clears each renderer and unloads its sprite, so bgDiffs and bgDiffsImg are
        // walked in step and bgDiffs must be at least as long.
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            bgDiffs[ii].GetComponent<SpriteRenderer>().sprite = null;
            Resources.UnloadAsset(bgDiffsImg[ii]);
        }

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// タップされたエリアのギミックを実行する
    /// </summary>
    /// <param name="_obj">タップされたオブジェクト</param>
    public void doGimmick(GameObject _obj) {
        // idx stays -1 when the tapped object's name matches no tap area, and nothing runs. When
        // several names match, the last index wins.
        int idx = -1;
        for (int ii = 0; ii < tapAreas.Length; ii++) {
            if (tapAreas[ii].name == _obj.name) {
                idx = ii;
            }
        }

        switch (idx) {
            case 0:
                gimmick1();
                break;
            case 1:
                gimmick2();
                break;
            case 2:
                gimmick3();
                break;
            case 3:
                gimmick4();
                break;
            case 4:
                gimmick5();
                break;
            case 5:
                gimmick6();
                break;
        }
    }

    /// <summary>
    /// ゴミ箱から紙切れを取る
    /// </summary>
    private void gimmick1() {
        // Needs item 10 selected in the item box, the item place17 hands out. Success stores 1 in
        // the place flag, hides the bin and enables tap 1, which StartPlace also shows for any
        // positive flag.
        if (placeFlagNo == 0) {
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 10) {
                SoundController.Instance.PlaySE("paper-tear2");

                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);
                bgDiffs[0].SetActive(false);
                tapAreas[0].SetActive(false);
                tapAreas[1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// レンジを開ける
    /// </summary>
    private void gimmick2() {
        // Shows diffs 1 and 3 and swaps tap 1 for tap 4, the close tap. The food diff and its tap
        // appear only while flag 46 is still 0.
        SoundController.Instance.PlaySE("microwave-open1");

        bgDiffs[1].SetActive(true);
        bgDiffs[3].SetActive(true);
        tapAreas[1].SetActive(false);
        tapAreas[4].SetActive(true);
        if (FlagController.Instance.flagNo[46] == 0) {
            bgDiffs[2].SetActive(true);
            tapAreas[2].SetActive(true);
        }
    }

    /// <summary>
    /// レンジの中の食材を取る
    /// </summary>
    private void gimmick3() {
        // Flag 46 becomes 1 only after itemGet(4) succeeds, so a failed pickup leaves the food in
        // place.
        if (FlagController.Instance.flagNo[46] == 0) {
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemGet(4)) {
                FlagController.Instance.saveFlag(46, 1);

                bgDiffs[2].SetActive(false);
                tapAreas[2].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 地下キッチンへドアを開ける
    /// </summary>
    private void gimmick4() {
        // Tap area 3 moves to place 17.
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(17);
    }

    /// <summary>
    /// レンジを閉める
    /// </summary>
    private void gimmick5() {
        // Closing lays diff 4 over the open microwave instead of hiding diffs 1 and 3. Of taps 2
        // to 5, only tap 5 (reopen) stays active.
        bgDiffs[4].SetActive(true);
        tapAreas[2].SetActive(false);
        tapAreas[3].SetActive(false);
        tapAreas[4].SetActive(false);
        tapAreas[5].SetActive(true);
    }

    /// <summary>
    /// レンジを開ける
    /// </summary>
    private void gimmick6() {
        // Reverses gimmick5: it removes the cover and restores taps 3 and 4. Like gimmick2, it
        // brings the food tap back only while flag 46 is 0.
        bgDiffs[4].SetActive(false);
        if (FlagController.Instance.flagNo[46] == 0) {
            tapAreas[2].SetActive(true);
        }

        tapAreas[3].SetActive(true);
        tapAreas[4].SetActive(true);
        tapAreas[5].SetActive(false);
    }
}

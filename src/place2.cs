/*
 * Runs a room whose TV plays a one-time 16-frame animation and whose other objects lead to further
 * places. Flag 54 tracks the TV: at 0 tap 3 opens place 26, at 1 StartPlace plays the animation,
 * and at 2 the after-animation layout is shown. StartPlace loads the background and 14 diff
 * sprites and picks diff pictures from flags 19, 8, 30 and 49. It then resets visibility and
 * either starts TvAnim or applies the after-animation layout. When TvAnim passes its last frame it
 * calls onFinished, which saves flag 54 as 2, unloads the frames and applies that same layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class place2 : MonoBehaviour {
    // 固有プロパティ
    public int placeNo;
    /// <summary>
    /// Cached from flag 30 on each StartPlace; together with flag 8 it selects the bgDiffs[3]
    /// picture.
    /// </summary>
    private int boxFlagNo;
    /// <summary>
    /// With isLoop false, TvAnim stops after the last frame and calls onFinished instead of
    /// starting over.
    /// </summary>
    private bool isLoop = false;
    private bool destroyOnFinished = true;
    /// <summary>
    /// At 0.065 s per frame, the 16 frames take about 1.04 seconds.
    /// </summary>
    private float aniInterval = 0.065f; // 1コマあたりの間隔

    public delegate void OnFinished();
    public OnFinished onFinished;

    // 参照プロパティ
    public GameObject placeObjects;
    private Sprite roombg;

    public GameObject background;
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;
    public GameObject leftMovePlaceNo;    //左矢印クリック時の移り先
    public GameObject centerMovePlaceNo;  //中央矢印クリック時の移り先
    public GameObject rightMovePlaceNo;   //右矢印クリック時の移り先
    private Sprite[] bgDiffsImg = new Sprite[7 * 2];
    /// <summary>
    /// Filled only when flag 54 is 1 and released by onFinished, not by EndPlace.
    /// </summary>
    private Sprite[] tvClip = new Sprite[16];

    /// <summary>
    /// The renderer of bgDiffs[5], where TvAnim draws the animation frames.
    /// </summary>
    private SpriteRenderer spriteRenderer;
    private int currentClip;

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
        boxFlagNo = FlagController.Instance.flagNo[30];
        // 部屋背景画像の貼り付け
        roombg = Resources.Load<Sprite>("roomBG/place2/place2");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            string imgName = "roomBG/place2/place2diff" + ii;
            bgDiffsImg[ii] = Resources.Load<Sprite>(imgName);
        }

        // Clearing the frame renderer keeps an old frame from showing before TvAnim draws frame 0.
        spriteRenderer = bgDiffs[5].GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = null;

        if (FlagController.Instance.flagNo[54] == 1) {
            for (int ii = 0; ii < tvClip.Length; ii++) {
                string aniPath = "aniFile/tv/place2ani" + ii;
                tvClip[ii] = Resources.Load<Sprite>(aniPath);
            }
        }

        // destroyOnFinished is always true, so this handler is set on every StartPlace, in place of
        // the one from an earlier visit.
        if (destroyOnFinished) {
            // The handler repeats the flag-54 == 2 branch at the end of StartPlace, so the room
            // looks the same right after the animation as on any later visit.
            onFinished = () => {
                FlagController.Instance.saveFlag(54, 2);
                spriteRenderer.sprite = null;
                for (int ii = 0; ii < tvClip.Length; ii++) {
                    Resources.UnloadAsset(tvClip[ii]);
                }
                Resources.UnloadUnusedAssets();
                bgDiffs[5].SetActive(false);
                bgDiffs[0].SetActive(false);
                bgDiffs[1].SetActive(true);
                tapAreas[1].SetActive(true);
                tapAreas[3].SetActive(false);
                if (FlagController.Instance.flagNo[19] > 0) {
                    bgDiffs[2].SetActive(true);
                }
                if (FlagController.Instance.flagNo[49] > 0) {
                    bgDiffs[4].SetActive(true);
                }

            };
        }

        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[0];
        bgDiffs[1].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[1];

        if (FlagController.Instance.flagNo[19] == 0) {
            bgDiffs[2].GetComponent<SpriteRenderer>().sprite = null;
        } else if(FlagController.Instance.flagNo[19] > 0) {
            // A flag 19 value of 1 picks slot 2, and a value of 3 picks slot 4.
            bgDiffs[2].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[2 + FlagController.Instance.flagNo[19] - 1];
        }

        // Flag 8 moves the box picture four slots on. For example, flag 30 at 1 gives slot 6 while
        // flag 8 is 0 and slot 10 once it is set.
        if(FlagController.Instance.flagNo[8] == 0) {
            bgDiffs[3].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo + 5];
        } else if(FlagController.Instance.flagNo[8] > 0) {
            bgDiffs[3].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[boxFlagNo + 4 + 5];
        }

        if (FlagController.Instance.flagNo[49] > 0) {
            bgDiffs[4].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[13];
        } else {
            bgDiffs[4].GetComponent<SpriteRenderer>().sprite = null;
        }

        // 部屋のオブジェを描画
        placeObjects.SetActive(true);

        // 矢印の設定
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        // Visibility is reset only after every sprite is assigned, and the flag-54 checks below
        // then override this reset.
        bgDiffs[0].SetActive(false);
        bgDiffs[1].SetActive(false);
        bgDiffs[2].SetActive(false);
        bgDiffs[3].SetActive(true);
        bgDiffs[4].SetActive(false);
        bgDiffs[5].SetActive(false);

        tapAreas[0].SetActive(true);
        tapAreas[1].SetActive(false);
        tapAreas[3].SetActive(true);

        if(FlagController.Instance.flagNo[6] > 0) {
            bgDiffs[0].SetActive(true);
        }

        // StartCoroutine with a string looks the method up by name, so TvAnim and StartDelay must
        // keep their names.
        if (FlagController.Instance.flagNo[54] == 1) {
            bgDiffs[5].SetActive(true);
            StartCoroutine("TvAnim");

        } else if(FlagController.Instance.flagNo[54] == 2) {
            bgDiffs[0].SetActive(false);
            bgDiffs[1].SetActive(true);
            tapAreas[1].SetActive(true);
            tapAreas[3].SetActive(false);
            if(FlagController.Instance.flagNo[19] > 0) {
                bgDiffs[2].SetActive(true);
            }
            if (FlagController.Instance.flagNo[49] > 0) {
                bgDiffs[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// 部屋の終了処理
    /// </summary>
    public void EndPlace() {
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);
        for (int ii = 0; ii < bgDiffs.Length; ii++) {
            bgDiffs[ii].GetComponent<SpriteRenderer>().sprite = null;
        }

        for (int ii = 0; ii < bgDiffsImg.Length; ii++) {
            Resources.UnloadAsset(bgDiffsImg[ii]);
        }

        Resources.UnloadUnusedAssets();
    }


    /// <summary>
    /// タップされたエリアのギミックを実行する
    /// </summary>
    /// <param name="_obj">タップされたオブジェクト</param>
    public void doGimmick(GameObject _obj) {
        // idx stays -1 when no tap area's name matches, and nothing happens. With several matches,
        // the last index wins.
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
        }
    }

    /// <summary>
    /// 日記を取る
    /// </summary>
    private void gimmick1() {
        // Once flag 54 is above 0, this tap opens place 24 instead of place 6.
        if (FlagController.Instance.flagNo[54] > 0) {
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(24);
        } else {
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(6);
        }
    }

    /// <summary>
    /// 日記2番目のページ
    /// </summary>
    private void gimmick2() {
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(19);
    }

    /// <summary>
    /// 飛行機の場所へ
    /// </summary>
    private void gimmick3() {
        // Flag 55 is cleared before moving to place 8.
        FlagController.Instance.saveFlag(55, 0);
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(8);
    }

    /// <summary>
    /// TVの謎
    /// </summary>
    private void gimmick4() {
        // Place 26 opens only while flag 54 is 0; StartPlace also turns this tap off once the flag
        // reaches 2.
        if (FlagController.Instance.flagNo[54] == 0) {
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(26);
        }
    }

    private IEnumerator TvAnim() {
        SoundController.Instance.PlaySE("futon-dive1");
        // StartDelay runs alongside the animation and plays its sound 0.8 s in, while the frames
        // keep advancing.
        this.StartCoroutine("StartDelay", 0.8f);
        WaitForSeconds wait = new WaitForSeconds(aniInterval);
        currentClip = 0;
        spriteRenderer.sprite = tvClip[currentClip];
        // Frame 0 shows before the first wait, and each pass waits one interval and then shows the
        // next frame. After the 16th wait the index reaches 16, the loop breaks and onFinished
        // runs.
        while (true) {
            yield return wait;
            // 次のフレーム
            currentClip++;
            if (currentClip >= tvClip.Length) {   // 最終フレーム経由
                if (isLoop == true) {
                    currentClip = 0;
                }
                else {
                    break;
                }
            }

            spriteRenderer.sprite = tvClip[currentClip];
        }

        if (onFinished != null) {
            onFinished();
        }
    }

    private IEnumerator StartDelay(float _val) {
        yield return new WaitForSeconds(_val);
        SoundController.Instance.PlaySE("fireworks2");
    }

}

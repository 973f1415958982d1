/*
 * Runs a room whose look is rebuilt from several saved flags on each visit. StartPlace loads the
 * background and eight diff sprites into bgDiffs[0..7] and prepares bgDiffs[8] for a 16-frame
 * animation. It reads flags 7, 13, 28 and 52 plus this room's own flag, and switches diffs and tap
 * areas to match. When flag 52 is 1, it plays RefAnim, whose onFinished handler saves flag 52 as 2
 * and shows the same end state a later visit builds directly. Tap area 3 advances this room's flag
 * one step per tap while item 10 is selected, up to 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class place3 : MonoBehaviour
{
    // 部屋の番号
    public int placeNo = 0;

    // 部屋に表示するオブジェクト
    public GameObject placeObjects = null;

    // 部屋の背景をスプライトリソースから取得するための変数
    private Sprite roombg;

    // Canvasの背景
    public GameObject background = null;
    // 差分描画をスプライトリソースから取得するための変数
    private Sprite[] bgDiffsImg = new Sprite[8];

    // タップエリア
    public GameObject[] tapAreas;

    // 部屋の背景に描画する差分用オブジェクト
    public GameObject[] bgDiffs;

    // 移動ボタン
    public GameObject leftMovePlaceNo = null, centerMovePlaceNo = null, rightMovePlaceNo = null;
    /// <summary>
    /// This room's saved step count, 0 to 4, read in StartPlace and raised by gimmick4.
    /// </summary>
    private int placeFlagNo;
    /// <summary>
    /// False, so RefAnim stops after the last frame instead of wrapping to frame 0.
    /// </summary>
    private bool isLoop = false; // ループするか
    public OnFinished onFinished = null; // 再生終了後に呼び出すコールバック

    /// <summary>
    /// Renderer of bgDiffs[8], set in StartPlace and written by RefAnim and onFinished.
    /// </summary>
    private SpriteRenderer spriteRenderer; // 描画に使うコンポーネント
    /// <summary>
    /// Filled from place3ani0 to place3ani15, and only when flag 52 is 1.
    /// </summary>
    private Sprite[] refClip = new Sprite[16]; // 連番画像
    private int currentClip; // 現在の連番番号を取得
    /// <summary>
    /// Seconds per frame: RefAnim waits 16 times before finishing, so the animation lasts 16 ×
    /// 0.065 = 1.04 seconds.
    /// </summary>
    private float aniInterval = 0.065f;
    /// <summary>
    /// True, so StartPlace installs the onFinished handler on every visit.
    /// </summary>
    private bool destroyOnFinished = true;
    
    // ゲームシーンの初期設定で部屋を非表示に
    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    // 部屋へ移動
    public void StartPlace()
    {
        roombg = Resources.Load<Sprite>("roomBG/place3/place3");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        //差分読み込み
        for (int i = 0; i < bgDiffsImg.Length; i++)
        {
            string bgfile = "roomBG/place3/place3diff" + i;
            bgDiffsImg[i] = Resources.Load<Sprite>(bgfile);
            // bgDiffs needs at least nine entries: this loop fills 0 to 7, and index 8 is used
            // below.
            bgDiffs[i].GetComponent<SpriteRenderer>().sprite = bgDiffsImg[i];
        }

        //冷蔵庫アニメーション用
        spriteRenderer = bgDiffs[8].GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = null;   //非アクティブで空にしておく

        //冷蔵庫画像の読込
        if (FlagController.Instance.flagNo[52] == 1)
        {
            for (int i = 0; i < refClip.Length; i++)
            {
                string reffile = "aniFile/refrige/place3ani" + i;
                refClip[i] = Resources.Load<Sprite>(reffile);
            }
        }
        
        //アニメーション終了後してからのイベント
        if (destroyOnFinished)
        {
            // Sets the handler on each StartPlace, in place of the one from an earlier visit.
            onFinished = () =>
            {
                // Saving 2 makes the next StartPlace take the flag 52 == 2 branch and show the end
                // state without replaying.
                FlagController.Instance.saveFlag(52 , 2);

                //差分オブジェクト削除と画像空
                spriteRenderer.sprite = null;
                for (int i = 0; i < refClip.Length; i++)
                {
                    // Unloads the 16 frames loaded in StartPlace once the renderer no longer shows
                    // one.
                    Resources.UnloadAsset(refClip[i]);
                }

                Resources.UnloadUnusedAssets();

                // Leaves the same diffs and tap areas that StartPlace sets for flag 52 == 2: diff
                // 0 off, diff 2 on, area 0 off, area 2 on.
                bgDiffs[8].SetActive(false);
                bgDiffs[0].SetActive(false);
                bgDiffs[2].SetActive(true);

                //タップエリア確認
                tapAreas[0].SetActive(false);
                tapAreas[2].SetActive(true);
            };
        };

        placeObjects.SetActive(true);
        //移動ボタン変更
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        // Cached once per visit and kept in step with the saved value by gimmick4.
        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        //差分の表示初期化
        bgDiffs[0].SetActive(false);
        bgDiffs[1].SetActive(false);
        bgDiffs[2].SetActive(false);
        bgDiffs[3].SetActive(false);
        bgDiffs[4].SetActive(false);
        bgDiffs[5].SetActive(false);
        bgDiffs[6].SetActive(false);
        bgDiffs[7].SetActive(false);
        bgDiffs[8].SetActive(false);

        tapAreas[0].SetActive(true);
        tapAreas[1].SetActive(false);
        tapAreas[2].SetActive(false);
        tapAreas[3].SetActive(true);


        // MIN to LISP
        if (FlagController.Instance.flagNo[7] > 0)
        {
            bgDiffs[0].SetActive(true);
        }

        //冷蔵庫エラー
        // BV to BC
        // ref_ev
 
        if (FlagController.Instance.flagNo[52] == 1)
        {
            bgDiffs[8].SetActive(true);
            // The coroutine is started by name, so the string must match the RefAnim method.
            StartCoroutine("RefAnim");
        }
        else if(FlagController.Instance.flagNo[52] == 2)
        {
            // This overrides diff 0 if the flag 7 check above turned it on.
            bgDiffs[0].SetActive(false);
            bgDiffs[2].SetActive(true);

            tapAreas[0].SetActive(false);
            tapAreas[2].SetActive(true);
        }

        
        // RACK01 to RACK02
        if (FlagController.Instance.flagNo[13] > 0)
        {
            bgDiffs[3].SetActive(true);
        }
        
        //WASH to HAIR
        if (FlagController.Instance.flagNo[28] == 0)
        {
            // gimmick2 checks the same flag 28 before moving to place 28, so the area acts only in
            // this state.
            bgDiffs[1].SetActive(true);
            tapAreas[1].SetActive(true);
        }

        //WRAP to BC
        switch (placeFlagNo)
        {
            case 0:
                bgDiffs[4].SetActive(false);
                bgDiffs[5].SetActive(false);
                bgDiffs[6].SetActive(false);
                bgDiffs[7].SetActive(false);
                break;

            case 1:
                bgDiffs[4].SetActive(true);
                break;

            case 2:
                bgDiffs[4].SetActive(true);
                bgDiffs[5].SetActive(true);
                break;

            case 3:
                bgDiffs[4].SetActive(true);
                bgDiffs[5].SetActive(true);
                bgDiffs[6].SetActive(true);
                break;

            case 4:
                bgDiffs[4].SetActive(false);
                bgDiffs[5].SetActive(false);
                bgDiffs[6].SetActive(false);
                bgDiffs[7].SetActive(true);
                break;

        }
        
    }


    public void EndPlace()
    {
        placeObjects.SetActive(false);

        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);

        //差分毎に背景を解除して画像をアンロード
        for (int i = 0; i < bgDiffsImg.Length; i++)
        {
            bgDiffs[i].GetComponent<SpriteRenderer>().sprite = null;
            // Loops over bgDiffsImg's eight entries, so bgDiffs[8]'s animation frames are not
            // touched here.
            Resources.UnloadAsset(bgDiffsImg[i]);
        }
        
        Resources.UnloadUnusedAssets();
    }

    
    // ギミック
    public void doGimmick(GameObject _obj)
    {
        //タッチしたオブジェクトとタップエリアの配列番号を紐づけ
        int eventNo = -1;
        for (int i = 0; i < tapAreas.Length; i++)
        {
            if (tapAreas[i].name == _obj.name)
            {
                eventNo = i;
            }

        }


        switch (eventNo)
        {

            case 0:
                // ミルク
                gimmick1();
                break;
            case 1:
                //歯磨き粉
                gimmick2();
                break;

            case 2:
                //冷蔵庫
                gimmick3();
                break;
            case 3:
                //油紙
                gimmick4();
                break;

        }
    }

    //ミルク
    void gimmick1()
    {
        // Moves to place 7 by number.
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(7);
    }

    //歯磨き粉
    void gimmick2()
    {
        if (FlagController.Instance.flagNo[28] == 0)
        {
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(28);
        }
    }

    //冷蔵庫
    void gimmick3()
    {
        // Moves to place 13 by number.
        GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(13);
    }

    //油紙
    void gimmick4()
    {
        if (placeFlagNo < 4)
        {
            // Only the selected item is checked here; item 10 is consumed only on the fourth step.
            if (GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 10)
            {
                SoundController.Instance.PlaySE("paper-tear2");

                placeFlagNo++;
                // Saved after every step, so a partial count survives leaving the room and
                // StartPlace's switch redraws it.
                FlagController.Instance.saveFlag(placeNo , placeFlagNo);


                // Example: from 2, a tap makes 3 and adds diff 6 to 4 and 5; the next tap makes 4,
                // uses item 10 and swaps diffs 4 to 6 for diff 7.
                switch (placeFlagNo)
                {
                    case 1:
                        bgDiffs[4].SetActive(true);
                        break;
                    case 2:
                        bgDiffs[5].SetActive(true);
                        break;
                    case 3:
                        bgDiffs[6].SetActive(true);
                        break;
                    case 4:
                        GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(10);
                        bgDiffs[4].SetActive(false);
                        bgDiffs[5].SetActive(false);
                        bgDiffs[6].SetActive(false);
                        bgDiffs[7].SetActive(true);
                        break;

                }

            }


        }
        else if (placeFlagNo == 4)    //待合室へ
        {
            // Once the count reaches 4, further taps on this area move to place 25 instead.
            GameObject.Find("GamesceneController").GetComponent<GamesceneController>().MovePlace(25);
        }
    }

    /// <summary>
    /// Coroutine that steps spriteRenderer through refClip every aniInterval seconds and then
    /// invokes onFinished.
    /// </summary>
    private IEnumerator RefAnim()
    {
        SoundController.Instance.PlaySE("futon-dive1");

        currentClip = 0;
        while (true)
        {
            yield return new WaitForSeconds(aniInterval);

            currentClip++;
            if (currentClip >= refClip.Length)
            {
                if (isLoop)
                {
                    currentClip = 0;
                }
                else
                {
                    // The break happens when currentClip reaches 16, before refClip is indexed, so
                    // the array is never read past its end.
                    break;
                }
            }
            spriteRenderer.sprite = refClip[currentClip];
        }

        //ループが切れると、終了したとみなされイベント用の記述が終わるまで処理をする
        if (onFinished != null)
        {
            // 再生終了後に処理したい内容を、イベントを発火させてコールバック
            onFinished();
        }
    }

    //アニメーションにする際に使用する呪文的なものらしい(いわゆるおまじない)
    public delegate void OnFinished();
}

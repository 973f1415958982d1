/*
 * Runs one room view of the game scene. InitialSetup hides it. StartPlace loads its background and
 * one overlay sprite, points the move buttons at its neighbours and restores its saved flag.
 * EndPlace hides the view and unloads both sprites. Taps arrive through doGimmick: the single tap
 * area needs item 3 to unlock, and once unlocked, later taps open numpad 2.
 */
using UnityEngine;

public class place5 : MonoBehaviour
{
    // common obj
    public int placeNo;
    public GameObject placeObjects;
    private Sprite roombg;
    public GameObject background;

    // particular obj
    private Sprite bgDiffsImg;
    public GameObject[] tapAreas;
    public GameObject[] bgDiffs;
    public GameObject leftMovePlaceNo,centerMovePlaceNo,rightMovePlaceNo;
    /// <summary>
    /// Cached copy of this place's saved flag, where 0 is locked and 1 is unlocked. gimmick1
    /// changes it together with saveFlag, so the two stay in step.
    /// </summary>
    private int placeFlagNo;
    public GameObject numpad;

    public void InitialSetup()
    {
        placeObjects.SetActive(false);
    }

    public void StartPlace()
    {
        // set background
        roombg = Resources.Load<Sprite>("roomBG/place5/place5");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place5/place5diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;

        placeObjects.SetActive(true);

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        // The overlay is hidden first and shown again only for a nonzero flag, so a revisit after
        // unlocking keeps the changed look.
        bgDiffs[0].SetActive(false);

        if(placeFlagNo > 0){
            bgDiffs[0].SetActive(true);
        }
    }

    public void EndPlace()
    {
        placeObjects.SetActive(false);
        background.GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(roombg);

        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = null;
        Resources.UnloadAsset(bgDiffsImg);
        Resources.UnloadUnusedAssets();
    }

    public void doGimmick(GameObject _obj){
        int gimmickNo = -1;
        // There is no break, so with duplicate names the last matching index wins. No match leaves
        // -1, which no case handles, so the tap is ignored.
        for(int i=0; i<tapAreas.Length; i++){
            if(tapAreas[i].name == _obj.name){
                gimmickNo = i;
            }
        }

        switch(gimmickNo){
            case(0):
            gimmick1();
            break;
        }
    }

    private void gimmick1(){
        if(placeFlagNo == 0){
            if(GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 3)
            {
                SoundController.Instance.PlaySE("key-in1");

                GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(3);
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);

                bgDiffs[0].SetActive(true);
            }
        }else if(placeFlagNo == 1){
            numpad.GetComponent<NumpadController>().numpadOpen(2);
        }
    }
}

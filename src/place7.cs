/*
 * Runs one room view with the same lifecycle as the other places. It is hidden at setup, and on
 * entry it loads a background and one overlay, sets move targets and reads its saved flag. On exit
 * it detaches and unloads the sprites. Its single tap area accepts item 2 to unlock, and after
 * that every tap opens numpad 1.
 */
using UnityEngine;

// place7
public class place7 : MonoBehaviour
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
    /// Holds this place's saved flag while the view is active, with 0 for locked and 1 for
    /// unlocked. gimmick1 updates it and saves it in the same step.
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
        roombg = Resources.Load<Sprite>("roomBG/place7/place7");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place7/place7diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;


        placeObjects.SetActive(true);

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        // Hiding the overlay before the flag check keeps a locked place plain even if it was left
        // active earlier.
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
        // Matching is by name, and the loop keeps going after a hit, so the last match wins. An
        // unmatched tap leaves -1 and falls through the switch.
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
        // Any other selected item while locked is ignored silently. Item 2 consumes the item,
        // saves flag 1 and shows the overlay at once.
        if(placeFlagNo == 0){
            if(GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 2)
            {
                SoundController.Instance.PlaySE("key-in1");

                GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(2);
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);

                bgDiffs[0].SetActive(true);
            }

        } else if(placeFlagNo == 1){
            numpad.GetComponent<NumpadController>().numpadOpen(1);
        }
    }
}

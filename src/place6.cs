/*
 * Runs one room view that InitialSetup hides, StartPlace fills with a background, one overlay,
 * move targets and its saved flag, and EndPlace empties and unloads. The single tap area stays
 * locked until item 4 is selected and used. From then on, each tap opens numpad 3 instead.
 */
using UnityEngine;

public class place6 : MonoBehaviour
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
    /// Local mirror of flagNo[placeNo], with 0 for locked and 1 for unlocked. It is read once per
    /// StartPlace and updated only with a matching saveFlag.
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
        roombg = Resources.Load<Sprite>("roomBG/place6/place6");
        background.GetComponent<SpriteRenderer>().sprite = roombg;

        bgDiffsImg = Resources.Load<Sprite>("roomBG/place6/place6diff0");
        bgDiffs[0].GetComponent<SpriteRenderer>().sprite = bgDiffsImg;

        placeObjects.SetActive(true);

        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetLeftMovePlaceNo(leftMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetCenterMovePlaceNo(centerMovePlaceNo);
        GameObject.Find("MoveBtn").GetComponent<MoveBtnController>().SetRightMovePlaceNo(rightMovePlaceNo);

        placeFlagNo = FlagController.Instance.flagNo[placeNo];

        // The overlay is reset to hidden each time, then shown for any flag above 0. This way the
        // view always matches the saved state, not the previous visit.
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
        // Tap areas are matched by GameObject name, not by reference. A later duplicate name
        // overrides an earlier one, and an unmatched name keeps -1, so nothing happens.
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
        // A wrong or missing item while locked does nothing, with no sound and no save. Only item
        // 4 plays the sound, consumes the item and flips the flag.
        if(placeFlagNo == 0){
            if(GameObject.Find("ItemBoxes").GetComponent<ItemController>().selectedItemNo == 4)
            {
                SoundController.Instance.PlaySE("key-in1");

                GameObject.Find("ItemBoxes").GetComponent<ItemController>().itemUse(4);
                placeFlagNo = 1;
                FlagController.Instance.saveFlag(placeNo, placeFlagNo);

                bgDiffs[0].SetActive(true);
            }

        } else if(placeFlagNo == 1){
            numpad.GetComponent<NumpadController>().numpadOpen(3);
        }
    }
}

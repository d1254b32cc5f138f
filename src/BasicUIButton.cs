/*
 * Polls a Button component each frame and, when its isUp flag is set, runs the action for every
 * flag enabled on this object. The actions are UImanager calls, showing or hiding a linked object
 * with a matching sprite swap, or opening a store URL. Several flags may be set together, and then
 * all of them run in order. The flag is cleared after handling so that each release acts only
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasicUIButton : MonoBehaviour {

    Button button;
    public bool isPlay;
    public bool isTuto;
    public bool isExit;
    public bool isRate;
    public bool isMore;
    public bool isEveryPlay;
    public bool isPromote;
    public GameObject everyPlayObject;
    public UImanager uiManager;
    public Sprite onRecord,offRecord;
    public int StoreID;
    string storeURL;
    public List<string> storeList = new List<string>();
  
    void Start () {
        button = GetComponent<Button>();
        if(isPromote)
        {
            // StoreID must be a valid index into storeList whenever isPromote is set, or this
            // lookup throws.
            storeURL = storeList[StoreID]; 
        }
    }
    
    void Update () {
        if(button.isUp)
        {
            if(isPlay)
            {
                 uiManager.PlayButton();
            }
            if(isTuto)
            {
                 uiManager.TutoButton();
            }
            if(isExit)
            {
                 uiManager.ExitButton();
            }
            if(isRate)
            {
                 uiManager.RateButton();
            }
            if(isMore)
            {
                 uiManager.MoreButton();
            }
            if(isEveryPlay)
            {
                 if(everyPlayObject.activeSelf)
                {
                everyPlayObject.SetActive(false);
                    // The sprite always shows the opposite state: hiding the object shows
                    // onRecord, and showing it shows offRecord.
                    GetComponent<SpriteRenderer>().sprite=onRecord;
                }
                else
                {
                everyPlayObject.SetActive(true);
                    GetComponent<SpriteRenderer>().sprite=offRecord;
                }
            }
            if(isPromote)
            {
                Application.OpenURL(storeURL);
            }
               
            button.isUp = false;
        }
    }
}

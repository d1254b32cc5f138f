/*
 * Holds the handlers that BasicUIButton calls: switching scenes between the game and the menu,
 * ending the tutorial, and passing the exit, rate and more requests to the GameManager's
 * adsCaller.
 */
using UnityEngine;

public class UImanager : MonoBehaviour {

    GameManager manager;
    public bool isMenu;
    void Start () {
        manager = GetComponent<GameManager>();
    }
    
    public void PlayButton()
    {
        // isMenu picks the direction: the menu loads TheGame, and any other screen loads TheMenu.
        if(isMenu){
            Application.LoadLevel ("TheGame");
        }
        else
        {
            Application.LoadLevel ("TheMenu");
        }
    }
    public void TutoButton()
    {
        manager.canShoot = true;
        manager.isTuto = false;
        manager.countToStart = true;
        manager.tutoObj.SetActive(false);
        manager.gameUI.SetActive(true);
        manager.scream.ThrowAway(new Vector2(0,700));
    }    
    public void ExitButton()
    {       
        manager.adsCaller.ShowChartBoostOnExit();   
    }    
    public void RateButton()
    {       
        manager.adsCaller.RateGame();   
    }
    public void MoreButton()
    {
	manager.adsCaller.MoreGame();
    }    
}

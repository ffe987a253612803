/*
 * Handles taps on a level-selection screen. Each tap is raycast from _camera and dispatched on the
 * name of the collider hit. Replay goes to the game mode at once. Character selection, home,
 * closing the mission popup and playing a mission run through Invoke after 0.2 to 0.3 s. While
 * MenuPage.IsFBPopupOpened is set, taps are ignored, and the delayed mission handlers check the
 * flag again because it can change during the delay.
 */
using UnityEngine;


public class levelSelectionUI : MonoBehaviour
{
    public Camera _camera;
    public static levelSelectionUI mee;
    Ray ray;
    RaycastHit hit;

    void Update()
    {

        if (MenuPage.IsFBPopupOpened)
            return;

        // Only the press frame counts. Targets need colliders, and the nearest collider hit
        // decides the action.
        if (Input.GetMouseButtonDown(0))
        {
            
            ray = _camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.name == "replay")
                {
                    if (SliderControlHorizontal.mee)
                        SliderControlHorizontal.mee.HideMe();

                    MironoMultiManager.mee.gotoGameMode();
                }
                if (hit.transform.name == "charSelection")
                {                    
                    // Each tap queues another Invoke, so quick double taps can run the handler
                    // twice.
                    Invoke("gotoCharSelection", 0.3f);                   
                }

                if (hit.transform.name == "home")
                {
                    Invoke("gotoHome", 0.3f);                    
                }


                if (hit.transform.name == "closeMission")
                {
                    Invoke("closePop", 0.2f);
                }

                if (hit.transform.name == "playMissionBtn")
                {
                    Invoke("gotoGamesingle", 0.3f);
                }
            }
        }

       
    }

   

    void gotoCharSelection()
    {
        if (SliderControlHorizontal.mee)
            SliderControlHorizontal.mee.HideMe();
                
        if (PopupManager.mee)
        {            
            PopupManager.mee.showLoadingAnim();
        }
        // This is a synchronous load, unlike the async load in gotoGamesingle.
        Application.LoadLevel("characterSelection");
    }

    void gotoHome()
    {
        if (SliderControlHorizontal.mee)
            SliderControlHorizontal.mee.HideMe();

        if (PopupManager.mee){
        }
        Application.LoadLevel("Menu");
    }

  
    void gotoGamesingle()
    {
        if (MenuPage.IsFBPopupOpened)
            return;

        if (SliderControlHorizontal.mee)
            SliderControlHorizontal.mee.HideMe();

        if (PopupManager.mee)
        {
            PopupManager.mee.showLoadingAnim();
        }
        // The async load lets the loading animation shown above keep running while the scene
        // loads.
        Application.LoadLevelAsync("Game_Single");
    }

    public void closePop()
    {
        if (MenuPage.IsFBPopupOpened)
            return;
        // missionsScript.mee must exist whenever this runs.
        missionsScript.mee.closeMissionPop(true);
        
        
        if (SliderControlHorizontal.mee)
            SliderControlHorizontal.mee.HideMe();
        
        
    }
}

/*
 * One power-up button, chosen by id 1 to 3, that both buys and uses. OnEnable shows the owned
 * count. OnClick during play, with the shoot object active and the game menu current, spends one
 * charge on the matching ShootController action. If none is left, it pauses and opens the Shop on
 * its third tab. Elsewhere it buys one for price gold, or opens the PopUp panel when gold is
 * short. Counts and gold live in UIController and are saved after every click.
 */
using System;
using UnityEngine;

public class ShootAction : MonoBehaviour 
{
    
    public int price;
    public int id;
    public UILabel count;

    ShootController shootController;

	void OnEnable () 
	{
        if (id == 1) count.text = UIController.shootTime.ToString();
        else if (id == 2) count.text = UIController.shootKill.ToString();
        else if (id == 3) count.text = UIController.shootTeleport.ToString();
	}

    void OnClick()
    {
        // A scene index above 3 is treated as a gameplay scene, and the controller is found once
        // and cached. Elsewhere shootController stays null, so clicks take the purchase branch.
        if (Application.loadedLevel > 3 && shootController == null) shootController = GameObject.Find("_Controllers").GetComponent<ShootController>();
        if (shootController != null && (shootController.shoot.activeSelf && UIController.current.panelType == PanelType.Type.GameMenu))
        {
            if (id == 1 && UIController.shootTime > 0)
            {
                UIController.shootTime--;
                shootController.ShootTime();
                GoogleAnalytics.LogEvent("Tranq 5 sec", "Power Up Use", "Level " + LevelsController.currentLevels + "-" + (LevelsController.currentLevel + 1));
            }
            else if (id == 2 && UIController.shootKill > 0)
            {
                UIController.shootKill--;
                shootController.ShootLetal();
                GoogleAnalytics.LogEvent("Tranq 10 sec", "Power Up Use", "1");
            }
            else if (id == 3 && UIController.shootTeleport > 0)
            {
                UIController.shootTeleport--;
                shootController.ShootTP();
                GoogleAnalytics.LogEvent("Teleport", "Power Up Use", "1");
            }
            else
            {
                // timeScale 0 freezes play while the shop is open. Tab1 and Tab3 are found by
                // name, so they must exist in the loaded scene.
                Time.timeScale = 0;
                UIController.current.gameObject.SetActive(false);
                UIController.current = UIController.GetPanel(PanelType.Type.Shop);
                UIController.current.gameObject.SetActive(true);
                GameObject.Find("Tab1").GetComponent<UIToggle>().value = false;
                GameObject.Find("Tab3").GetComponent<UIToggle>().value = true;
                FindObjectOfType<UIScrollView>().ResetPosition();
            }
        }
        else
        {
            if (UIController.gold >= price)
            {
                UIController.gold -= price;

                if (id == 1)
                {
                    UIController.shootTime++;
                    count.text = UIController.shootTime.ToString();
                }
                else if (id == 2)
                {
                    UIController.shootKill++;
                    count.text = UIController.shootKill.ToString();
                }
                else if (id == 3)
                {
                    UIController.shootTeleport++;
                    count.text = UIController.shootTeleport.ToString();
                }
                // An id outside 1 to 3 still spends price gold and logs a purchase without adding
                // anything.
                GoogleAnalytics.LogEvent("Virtual", "Purchase", ("PowerUp " + id));
            }
            else
            {
                // Unlike the shop path, this one records the outgoing panel in previous and leaves
                // timeScale unchanged.
                UIController.previous = UIController.current;
                UIController.current.gameObject.SetActive(false);
                UIController.current = UIController.GetPanel(PanelType.Type.PopUp);
                UIController.current.gameObject.SetActive(true);
            }
        }
        UIController.Save();
    }
}

/*
 * Shows the star total against the unlock target for sets 2 and 3, for example 14/20, and hides
 * the icon and text for other sets.
 */
using UnityEngine;

public class StarsController : MonoBehaviour
{
    public UILabel label;
    void OnEnable()
    {
        if (LevelsController.currentLevels == 2 || LevelsController.currentLevels == 3)
        {
            gameObject.GetComponent<UITexture>().enabled = true;
            label.text = UIController.StarsCount() + "/" + (LevelsController.currentLevels == 2 ? "20" : "50");
        }
        else
        {
            gameObject.GetComponent<UITexture>().enabled = false;
            label.text = string.Empty;
        }
    }
}

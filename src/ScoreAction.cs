/*
 * Runs when the level-complete panel is shown. It turns the time left into up to three stars and
 * pays 500 gold for each star above the stored best. It then saves the best, opens the next level
 * and adds a time bonus. Update counts the label up to the star gold only.
 */
using UnityEngine;

public class ScoreAction : MonoBehaviour
{
	public GameObject[] stars;
    public int gold;
    private int counter;

    void OnEnable()
    {
        gold = 0;
        // Local star count; the array field is reached as this.stars.
        int stars = 0;
        GetComponent<UILabel>().text = "0$";
        this.stars[0].SetActive(false);
        this.stars[1].SetActive(false);
        this.stars[2].SetActive(false);
       

        // Stars come from time left (startTime minus elapsed); each threshold passed lights one
        // star and counts one, e.g. 120 s left passes 100 and 50, giving stars[1], stars[2] and a
        // count of 2.
        if (LevelsController.startTime - Time.timeSinceLevelLoad > 150)
        {
            this.stars[0].SetActive(true);
             stars++;
        }
        if (LevelsController.startTime - Time.timeSinceLevelLoad > 100)
        {
            this.stars[1].SetActive(true);
            stars++;
        }
        if (LevelsController.startTime - Time.timeSinceLevelLoad > 50)
        {
            this.stars[2].SetActive(true);
            stars++;
        }
        GoogleAnalytics.LogEvent("Level " + LevelsController.currentLevels + "-" + (LevelsController.currentLevel + 1), "Level Complete", (300f - (LevelsController.startTime - Time.timeSinceLevelLoad)).ToString());
        counter = 0;
        var index = (LevelsController.currentLevels - 1) * 10 + LevelsController.currentLevel;
        // Best 1, now 3: 2 × 500 = 1000 gold; no improvement gives 0.
        gold = Mathf.Max(0, (stars - UIController.stars[index])) * 500;
        UIController.gold += gold;
        UIController.stars[index] = Mathf.Max(UIController.stars[index], stars);
        var page = LevelsController.currentLevels - 1;
        // Capped at 9, so finishing the tenth level checks its own entry rather than a next page.
        var level = Mathf.Min(9, LevelsController.currentLevel + 1);
        UIController.prevLevel = LevelsController.currentLevel;
        
        if (!UIController.levelOpen[1, 0] && UIController.StarsCount() >= 20) UIController.prevLevel = 9;
        else if (!UIController.levelOpen[2, 0] && UIController.StarsCount() >= 50) UIController.prevLevel = 19;

        UIController.Save();

        // A replay whose next level is already open stops here, with no hints and no time bonus.
        if (UIController.levelOpen[page, level])
        {
            UIController.prevLevel = LevelsController.currentLevel + 1;
            return;
        }

        if (!UIController.levelOpen[0, 1])
        {
            UIController.hintCount += 3;
        }

        UIController.levelOpen[page, level] = true;

        if(page == 0 && level == 4) UIController.isRate = 1;

        // 10 gold per whole second left, never negative: 87.6 s left gives 870. This is not part
        // of the gold field the label shows.
        UIController.gold += Mathf.Max(0, (int)(LevelsController.startTime - Time.timeSinceLevelLoad)) * 10;
        UIController.Save();
    }

    void Update()
    {
        if (counter < gold)
        {
            // Rises 10 per frame, so 1000 gold takes 100 frames.
            counter = Mathf.Min(gold, counter + 10);
            GetComponent<UILabel>().text = counter + "$";
        }
    }
}

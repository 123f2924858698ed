/*
 * Drives the level-set selector, where LevelsController.currentLevels (1 to 4) is the shown set
 * and each set is a TweenRotation card. A lockSet overlay covers sets whose star threshold (20,
 * 50, 100) is not met. OnEnable unlocks page 2 or 3 when the star total first reaches 20 or 50 and
 * plays an unlock effect. Update turns a horizontal swipe into a rotation to the neighbouring set.
 * iTouchStateFlag sequences input: 0 waits for a press, 1 tracks a drag, and 2 blocks input until
 * releaseRotation or releaseRot sets it back to 0.
 */
using UnityEngine;
using System.Collections;

public class SetSwipe : MonoBehaviour
{
    SwipeDirection sSwipeDirection;
    public TweenRotation[] sets;
    public TweenPosition lockSet;
    public TweenRotation twRot;
    private int prevLevel;

    private float fInitialX;
    private float fInitialY;
    private float fFinalX;
    private float fFinalY;
    private float inputX;
    private float inputY;
    private float slope;
    private float fDistance;
    private float iTouchStateFlag;
    public GameObject effect;

    void OnEnable()
    {
        // On the first reach of 20 or 50 stars, this opens page 2 or 3, jumps to it and sets
        // UIController.prevLevel to 9 or 19 as a marker for the checks below. Otherwise the marker
        // is cleared to 0.
        if (!UIController.levelOpen[1, 0] && UIController.StarsCount() >= 20)
        {
            UIController.prevLevel = 9;
            LevelsController.currentLevels = 2;
            UIController.levelOpen[1, 0] = true;
        }
        else if (!UIController.levelOpen[2, 0] && UIController.StarsCount() >= 50)
        {
            UIController.prevLevel = 19;
            LevelsController.currentLevels = 3;
            UIController.levelOpen[2, 0] = true;
        }
        else UIController.prevLevel = 0;
        UIController.Save();
        lockSet.style = UITweener.Style.Once;
        lockSet.duration = 0.5f;
        // Same one-shot 0.5 s settings the release coroutines restore after their PingPong
        // wobbles.
        sets[LevelsController.currentLevels-1].style = UITweener.Style.Once;
        sets[LevelsController.currentLevels-1].duration = 0.5f;
        iTouchStateFlag = 0;

        // Thresholds by set are 0, 20, 50 and 100. A set just unlocked (marker 9 or 19) takes the
        // else branch, so its lock shows first and animationEffect removes it.
        if (UIController.StarsCount() >= (LevelsController.currentLevels == 2 ? 20 : LevelsController.currentLevels == 3 ? 50 : LevelsController.currentLevels == 4 ? 100 : 0) && UIController.prevLevel != 9 && UIController.prevLevel != 19)
        {
            lockSet.gameObject.SetActive(false);
        }
        else
        {
            if((UIController.prevLevel == 9 && UIController.StarsCount() >= 20) || (UIController.prevLevel == 19 && UIController.StarsCount() >= 50)) StartCoroutine(animationEffect());
            lockSet.gameObject.SetActive(true);
            sets[LevelsController.currentLevels - 1].GetComponent<UIButton>().enabled = false;
        }

        // Hides every set but the current one and pre-rotates each by 90° per step away. With set
        // 2 current, set 1 sits at 90°, set 3 at -90° and set 4 at -180°.
        for (int i = 0; i < sets.Length; i++)
        {
            if (LevelsController.currentLevels != i + 1) sets[i].gameObject.SetActive(false);
            sets[i].gameObject.transform.localEulerAngles = new Vector3(0, 0, (LevelsController.currentLevels - (i + 1)) * 90);
        }

        UIController.prevLevel = -1;
    }

    /// <summary>
    /// Unlock sequence: effect and sound at 0.5 s, lock removed and button re-enabled at 0.9 s,
    /// effect hidden at 2.0 s.
    /// </summary>
    public IEnumerator animationEffect()
    {
        yield return new WaitForSeconds(0.5f);
        effect.SetActive(true);
        SoundController.PlaySound(11);
        yield return new WaitForSeconds(0.4f);
        lockSet.gameObject.SetActive(false);
        sets[LevelsController.currentLevels - 1].GetComponent<UIButton>().enabled = true;
        yield return new WaitForSeconds(1.1f);
        effect.SetActive(false);
    }

    void Update()
    {
        if (iTouchStateFlag == 0 && Input.GetMouseButtonDown(0))
        {
            fInitialX = Input.mousePosition.x;
            fInitialY = Input.mousePosition.y;
            sSwipeDirection = SwipeDirection.Null;
            iTouchStateFlag = 1;
        }
        if (iTouchStateFlag == 1)
        {
            fFinalX = Input.mousePosition.x;
            fFinalY = Input.mousePosition.y;
            sSwipeDirection = swipeDirection();
            if (sSwipeDirection != SwipeDirection.Null)
            {
                iTouchStateFlag = 2;
                // The zero-based index of the set shown before the swipe, kept in this class's own
                // prevLevel field.
                prevLevel = LevelsController.currentLevels - 1;

                switch (sSwipeDirection)
                {
                    case SwipeDirection.Left:
                        // Left advances and right goes back, clamped to 1..4. At either end the
                        // value does not change, so the else branch returns to tracking instead of
                        // tweening.
                        LevelsController.currentLevels = Mathf.Min(4, LevelsController.currentLevels + 1);
                        break;
                    case SwipeDirection.Right:
                        LevelsController.currentLevels = Mathf.Max(1, LevelsController.currentLevels - 1);
                        break;
                }
                if (prevLevel + 1 != LevelsController.currentLevels)
                {
                    startTween(sSwipeDirection);
                    // A locked target set has its lock dropped from 1300 units above to 0, then
                    // bounced.
                    if (UIController.StarsCount() >= (LevelsController.currentLevels == 2 ? 20 : LevelsController.currentLevels == 3 ? 50 : LevelsController.currentLevels == 4 ? 100 : 0))
                    {
                        lockSet.gameObject.SetActive(false);
                    }
                    else
                    {
                        lockSet.gameObject.SetActive(false);
                        sets[LevelsController.currentLevels - 1].GetComponent<UIButton>().enabled = false;
                        lockSet.gameObject.SetActive(true);
                        lockSet.transform.localPosition = new Vector3(0, 1300, 0);
                        lockSet.from = new Vector3(0, 1300, 0);
                        lockSet.to = new Vector3(0, 0, 0);
                        lockSet.ResetToBeginning();
                        lockSet.enabled = true;

                        StartCoroutine(bounce());
                    }
                }
                else iTouchStateFlag = 1;
            }
        }
        // A release before any swipe returns to waiting. Once the flag is 2, a release is ignored
        // and only the coroutines reset it.
        if (iTouchStateFlag == 1 && Input.GetMouseButtonUp(0))
        {
            iTouchStateFlag = 0;
        }
    }

    /// <summary>
    /// sign is -1 for left, so prevLevel - sign is the incoming set. For a left swipe from set 2,
    /// the outgoing index 1 turns 0° to 90° and the incoming index 2 turns -90° to 0°, matching the
    /// pre-rotation. The incoming card is drawn on top. The clamp check in Update keeps that index
    /// in range.
    /// </summary>
    public void startTween(SwipeDirection direction)
    {
        SoundController.PlaySound(1);

        var sign = 0;
        switch (direction)
        {
            case SwipeDirection.Left:
                sign = -1;
                break;
            case SwipeDirection.Right:
                sign = 1;
                break;
        }
        if (LevelsController.currentLevels == 1)
        {
            sets[0].gameObject.GetComponent<UITexture>().color = Color.white;
            sets[0].gameObject.collider.enabled = true;
        }
        sets[prevLevel - sign].gameObject.SetActive(true);
        sets[prevLevel].from = new Vector3(0, 0, 0);
        sets[prevLevel].to = new Vector3(0, 0, -90 * sign);
        sets[prevLevel].enabled = true;
        sets[prevLevel].ResetToBeginning();

        sets[prevLevel - sign].from = new Vector3(0, 0, 90 * sign);
        sets[prevLevel - sign].to = new Vector3(0, 0, 0);
        sets[prevLevel - sign].enabled = true;
        sets[prevLevel - sign].ResetToBeginning();

        sets[prevLevel - sign].GetComponent<UITexture>().depth = 2;
        sets[prevLevel].GetComponent<UITexture>().depth = 1;

        StartCoroutine(releaseClick());
    }

    /// <summary>
    /// After the 0.5 s swing, hides the other sets and gives the current card a 0.1 s PingPong
    /// wobble of ±0.5°.
    /// </summary>
    public IEnumerator releaseClick()
    {
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < sets.Length; i++)
        {
            if (LevelsController.currentLevels != i + 1) sets[i].gameObject.SetActive(false);
        }
        sets[LevelsController.currentLevels - 1].from = new Vector3(0, 0, 0.5f);
        sets[LevelsController.currentLevels - 1].to = new Vector3(0, 0, -0.5f);
        sets[LevelsController.currentLevels - 1].style = UITweener.Style.PingPong;
        sets[LevelsController.currentLevels - 1].duration = 0.1f;
        sets[LevelsController.currentLevels - 1].enabled = true;
        sets[LevelsController.currentLevels - 1].ResetToBeginning();

        StartCoroutine(releaseRotation());
    }

    /// <summary>
    /// After the 0.5 s drop, bounces the lock between 0 and 100 units with a 0.2 s PingPong,
    /// stopped by releaseBounce 0.4 s later.
    /// </summary>
    public IEnumerator bounce()
    {
        yield return new WaitForSeconds(0.5f);

        lockSet.from = new Vector3(0, 0, 0);
        lockSet.to = new Vector3(0, 100, 0);
        lockSet.style = UITweener.Style.PingPong;
        lockSet.duration = 0.2f;
        lockSet.enabled = true;
        lockSet.ResetToBeginning();
        StartCoroutine(releaseBounce());
    }

    /// <summary>
    /// The enabled check stops a second call from restarting the wobble. releaseRot also sets
    /// iTouchStateFlag to 0, reopening swipe input.
    /// </summary>
    public void bounceLock()
    {
        if (twRot.enabled) return;

        twRot.from = new Vector3(0, 0, 0.5f);
        twRot.to = new Vector3(0, 0, -0.5f);
        twRot.style = UITweener.Style.PingPong;
        twRot.duration = 0.1f;
        twRot.enabled = true;
        twRot.ResetToBeginning();

        StartCoroutine(releaseRot());
    }

    public IEnumerator releaseRot()
    {
        yield return new WaitForSeconds(0.45f);
        twRot.enabled = false;
        twRot.style = UITweener.Style.Once;
        twRot.duration = 0.35f;
        iTouchStateFlag = 0;
    }

    public IEnumerator releaseBounce()
    {
        yield return new WaitForSeconds(0.4f);
        lockSet.enabled = false;
        lockSet.style = UITweener.Style.Once;
        lockSet.duration = 0.5f;
    }

    public IEnumerator releaseBounceLock()
    {
        yield return new WaitForSeconds(0.8f);
        lockSet.enabled = false;
        lockSet.style = UITweener.Style.Once;
        lockSet.duration = 0.5f;
    }
    
    /// <summary>
    /// Stops the wobble, restores one-shot 0.5 s and reopens input 0.35 s later, so one swipe
    /// blocks input for about 0.5 + 0.45 + 0.35 = 1.3 s.
    /// </summary>
    public IEnumerator releaseRotation()
    {
        yield return new WaitForSeconds(0.45f);

        sets[LevelsController.currentLevels - 1].enabled = false;
        sets[LevelsController.currentLevels - 1].style = UITweener.Style.Once;
        sets[LevelsController.currentLevels - 1].duration = 0.5f;
        yield return new WaitForSeconds(0.35f);
        iTouchStateFlag = 0;
    }

    /// <summary>
    /// Classifies the drag from the press point to the current point. A drag no longer than
    /// Screen.width / 15 is no swipe; that is integer division, so 1000 px gives 66. Beyond that,
    /// only drags within 45° of horizontal count. Example: dx -100, dy 30 gives slope -0.3 and
    /// Left, while dx 50, dy 80 gives slope 1.6 and Null. A purely vertical drag divides by zero in
    /// float but fails every inputX test and returns Null.
    /// </summary>
    private SwipeDirection swipeDirection()
    {
        inputX = fFinalX - fInitialX;
        inputY = fFinalY - fInitialY;
        slope = inputY / inputX;
        fDistance = Mathf.Sqrt(Mathf.Pow(fFinalY - fInitialY, 2) + Mathf.Pow(fFinalX - fInitialX, 2));

        if (fDistance <= Screen.width / 15 )
        {
            return SwipeDirection.Null;
        }
        else
        {
            if (inputX > 0 && inputY >= 0 && slope < 1 && slope >= 0)
            {
                return SwipeDirection.Right;
            }
            else if (inputX > 0 && inputY <= 0 && slope > -1 && slope <= 0)
            {
                return SwipeDirection.Right;
            }
            else if (inputX < 0 && inputY >= 0 && slope > -1 && slope <= 0)
            {
                return SwipeDirection.Left;
            }
            else if (inputX < 0 && inputY <= 0 && slope >= 0 && slope < 1)
            {
                return SwipeDirection.Left;
            }
            else
            {
                return SwipeDirection.Null;
            }
        }
    }
}

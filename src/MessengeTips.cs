/*
 * Shows one message at a time through chained NGUI tweens, holding the popup for 1.5 seconds after
 * the slide before hiding it and restoring its slide position.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Pop-up message singleton. Show plays the scale tween; when it ends Nextplay slides the message,
/// and when the slide ends LastPlay hides it.
/// </summary>
public class MessengeTips : MonoBehaviour
{
    public GameObject TipsObj;
    public UILabel TipsDes;
    public TweenScale frametweenscale;
    public TweenPosition tipstweenposition;
    Vector3 startpos;
    public static MessengeTips _instance;
    public static MessengeTips Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MessengeTips>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;

            DontDestroyOnLoad(this);
        }
        // Captured before any slide runs, so Wait can return the message to where the next Show
        // starts from.
        startpos = tipstweenposition.transform.localPosition;
        // EventDelegate.Set replaces whatever was registered on onFinished, so these two callbacks
        // form the whole chain.
        EventDelegate.Set(frametweenscale.onFinished, Nextplay);
        EventDelegate.Set(tipstweenposition.onFinished, LastPlay);
    }


    public void Show(string messengeStr)
    {
        TipsObj.SetActive(true);
        TipsDes.text = messengeStr;
        // Rewinding first lets a new Show restart the scale tween even if an earlier one is still
        // playing.
        frametweenscale.ResetToBeginning();
        frametweenscale.PlayForward();
    }

    public void Nextplay()
    {
        tipstweenposition.ResetToBeginning();
        tipstweenposition.PlayForward();
    }

    public void LastPlay()
    {
        StartCoroutine(Wait());
    }

    /// <summary>
    /// The 1.5 second delay keeps the slid message visible; the position is reset only after it is
    /// hidden.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        TipsObj.SetActive(false);
        tipstweenposition.transform.localPosition = startpos;
    }
}

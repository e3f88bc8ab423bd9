using UnityEngine;
using System.Collections;

/// <summary>
/// Pop-up message singleton. Show only plays the scale tween; the slide and the hide run when
/// Nextplay and LastPlay are called.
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
        // Kept so Wait can put the label back after the position tween has moved it.
        startpos = tipstweenposition.transform.localPosition;
    }


    public void Show(string messengeStr)
    {
        TipsObj.SetActive(true);
        TipsDes.text = messengeStr;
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

    IEnumerator Wait()
    {
        // Hides the message 1.5 s after LastPlay and resets the position for the next Show.
        yield return new WaitForSeconds(1.5f);
        TipsObj.SetActive(false);
        tipstweenposition.transform.localPosition = startpos;
    }
}

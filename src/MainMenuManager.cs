/*
 * Plays menu music, then shows the one MenuTotal panel chosen by the static MainMenuID and hides
 * the rest. Escape or Home opens an exit dialog while ExitUI.isShowExit is false.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour 
{
	public const int ST_MENU_COVER	= 0;
	public const int ST_MENU_CAREER  = 1;
	public const int ST_MENU_QUICK_RACE		= 2;
	public const int ST_MENU_CAREER_LEVEL	= 3;
	public const int ST_MENU_CAREER_LAST	= 4;
	public GameObject[] MenuTotal;
	
	/// <summary>
	/// Static, so a value set before this scene loads picks the panel Start shows; it must be a
	/// valid MenuTotal index.
	/// </summary>
	public static int MainMenuID = ST_MENU_COVER;
    void Start () 
	{
		AudioController.playSound(AUDIO_NAME.Music_Menu);
		for(int i = 0; i < MenuTotal.GetLength(0); i++)
		{
			if(i != MainMenuID)
			{
				if(MenuTotal[i] != null)
					MenuTotal[i].SetActive(false);
			}
		}

		if(MenuTotal[MainMenuID] != null)
			MenuTotal[MainMenuID].SetActive(true);
		else
		{
			// An empty chosen slot is filled with a new instance of the "MainUI" resource.
			MenuTotal[MainMenuID] = Instantiate(Resources.Load("MainUI")) as GameObject;
			MenuTotal[MainMenuID].SetActive(true);
		}
	}
    void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (!ExitUI.isShowExit)
            {
                Instantiate(Resources.Load("UI/ExitUI"));
            }
        }
    }
}

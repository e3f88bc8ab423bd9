using UnityEngine;

/// <summary>
/// The exit prompt, one at a time: yes quits the game, no closes the prompt.
/// </summary>
public class ExitUI : MonoBehaviour
{
	public GameObject BtnYes;
	public GameObject BtnNo;

	private static ExitUI shown;

	public static bool isShowExit
	{
		get { return shown != null; }
	}

	void Awake()
	{
		shown = this;
		UIEventListener.Get(BtnYes).onClick = Event_Click;
		UIEventListener.Get(BtnNo).onClick = Event_Click;
	}

	void Event_Click(GameObject btn)
	{
		AudioController.playSound(AUDIO_NAME.ButtonPress);
		if (btn == BtnYes)
			Application.Quit();
		else
			Destroy(gameObject);
	}
}

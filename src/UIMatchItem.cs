/*
 * Shows one match entry in a match list. Locked entries show how many stars unlock them; unlocked
 * entries show the field and mode names. Both show up to three earned stars, read from a star
 * table that holds every match in one flat list.
 */
using UnityEngine;

public class UIMatchItem : MonoBehaviour {

	public GameObject UnlockParent;
	public GameObject Lockparent;
	public UILabel FieldName;
	public UILabel MatchType;
	public bool UnlockState;
	public GameObject[] star;
	public UISprite CurrentSprite;
	public int index;
	private int starCount;
	private string[] Scenesname={"High Altitude","Morden City","Snow Mountain","Ancient Slum","Thai Beach"};

	public void UpdateItemState(bool IsUnlocked,int UnlockStarNum)
	{
		UnlockState=IsUnlocked;
		UnlockParent.SetActive(IsUnlocked);
		Lockparent.SetActive(!IsUnlocked);
		X_GameConfigs.Match Curmatch=X_GameConfigs.instance.matchLevels[GameManager.CurBigLv].matches[index];
		if(IsUnlocked==false)//LOCK
		{
			Lockparent.transform.FindChild("Number").GetComponent<UILabel>().text=UnlockStarNum.ToString();

		}
		else
		{
			FieldName.text=SceneToShowScene(Curmatch.scenename);
			MatchType.text=ModeToShowMode(Curmatch.gamemode);

		}

		// Star data for all big levels sits in one flat list, so the offset is the sum of match
		// counts of earlier big levels. For example, CurBigLv 2 with counts 5 and 6 gives an
		// offset of 11, so index 1 reads entry 12.
		int totalIndex=0;
		for(int i=0;i<GameManager.CurBigLv;i++)
		{
			totalIndex+=X_GameData.SigleMatchNum[i];
		}
		StarCount=X_GameData.LevelStarNum[totalIndex+index];

	}
	public int StarCount{
		get{
			return starCount;
		}
		// One star object shows per earned star: 0 hides all three, and 3 or more shows all three.
		set{
			starCount=value;
			star[0].SetActive(starCount>0);
			star[1].SetActive(starCount>1);
			star[2].SetActive(starCount>2);
		}
	}
	private string ModeToShowMode(GameMode.Mode mode)
	{
		// A mode not listed below is shown as a single space.
		string back=" ";
		switch(mode)
		{

			case GameMode.Mode.KONCKOUT_MATCH:
			back="ELIMINATION";
			break;
			case GameMode.Mode.NORMAL_MATCH:
			back="CLASSIC";
			break;
			case GameMode.Mode.SURVIVAL_MATCH:
			back="SURVIVAL";
			break;
			case GameMode.Mode.TIME_TRIAL:
			back="TIME TRIAL";
			break;
		}
		return back;
	}
	private string SceneToShowScene(string scene)
	{
		// A name like "x_3" maps to Scenesname[2], because the text after the first underscore is
		// read as a 1-based index. Names without an underscore are shown unchanged.
		if(scene.Contains("_"))
		{
			string[] scenedata=scene.Split('_');
			int scenedex=int.Parse(scenedata[1]);
			return Scenesname[scenedex-1];
		}
		return scene;
	}
}

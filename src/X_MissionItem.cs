/*
 * One row of the mission list, showing either an achievement or a daily task. updateState reads
 * the mission's config and saved progress, stores the id, index and type, and sets the labels and
 * the claim button. OnGetReward uses those stored values to pay the reward with the VIP bonus,
 * mark it claimed and redraw the row, so updateState must run before the claim button is used.
 */
using UnityEngine;

public class X_MissionItem : MonoBehaviour {
	[HideInInspector]
	public bool completed;
	public GameObject completeObj;//输出到UI后可能会变成在这个物体下的子物体
	public UILabel desText;//描述详细内容
	public Transform diamond;//奖钻石的
	public Transform gold;//奖金币的
	public GameObject btngetReward;//领取按钮
	public GameObject gettedObj;//已领取标签
	private int itemId;
	private int itemIdex;
	public UILabel nameText;//种类名称
	public UILabel progressText;//进度
	[HideInInspector]
	public bool rewardGetted;
	private X_UIMission.ContentType type = X_UIMission.ContentType.None;

	public void OnGetReward(GameObject btn){
		// VIP level 0 gives no bonus; level n reads vipset[n - 1]. Achievements use
		// achievementReward and daily tasks use taskReward.
		float VIpeffect=0; 
		if(X_GameData.Viplv > 0)
		{
			VIpeffect = X_GameManager.Instance.vipset[X_GameData.Viplv - 1].achievementReward;
		}
		X_GameConfigs.MissionSet config = X_GameConfigs.instance.achievements [itemId];
		if(type == X_UIMission.ContentType.Task)
		{
			config=X_GameConfigs.instance.dailyTasks[itemId];
			if(X_GameData.Viplv > 0)
				VIpeffect = X_GameManager.Instance.vipset[X_GameData.Viplv - 1].taskReward;
		}

		// The reward is multiplied by 1 + bonus and truncated, so a price of 100 with a 0.2 bonus
		// pays 120. A reward that is neither gold nor diamond pays nothing but is still marked
		// claimed.
		if (config.reward.priceType == X_GameConfigs.PriceType.Gold) {
			X_GameData.UpdateCoin ((int)((config.reward.price)*(1+VIpeffect)));
		} else if (config.reward.priceType == X_GameConfigs.PriceType.Diamond) {
			X_GameData.UpdateDiamond ((int)((config.reward.price)*(1+VIpeffect)));
		}
		
		X_GameData.updateMissionRewardGetted (config.type, type, itemId, true);
		updateState (itemId, itemIdex, type);
		X_UITopBar.Instance.UpdateMoney ();
	}
	public void updateState(int id,int index, X_UIMission.ContentType _type)
	{
		itemId = id;
		itemIdex = index;
		type = _type;
		// The bonus is computed here only for the price labels; OnGetReward works it out again
		// when paying.
		float VIpeffect=0;
		if(X_GameData.Viplv > 0)
		{
			VIpeffect = X_GameManager.Instance.vipset[X_GameData.Viplv - 1].achievementReward;
		}
		X_GameConfigs.MissionSet config = X_GameConfigs.instance.achievements [id];
		if (type == X_UIMission.ContentType.Task) {
			config = X_GameConfigs.instance.dailyTasks [id] ;
			if(X_GameData.Viplv > 0)
				VIpeffect = X_GameManager.Instance.vipset[X_GameData.Viplv - 1].taskReward;
		}

		X_GameConfigs.MissionType config_type = config.type;
		int progress = X_GameData.getMissionProgress(config_type,_type,id);

		X_GameConfigs.CarPrice price=config.reward;
		nameText.text=config.missionName;
		desText.text=config.describe.Replace("{num}",config.completeNum.ToString());

		// The label caps progress at the target, so 7 of 5 shows 5/5, while completed uses the
		// uncapped value.
		progressText.text = (progress> config.completeNum?config.completeNum:progress )+ "/"+config.completeNum;
		rewardGetted = X_GameData.isMissionRewardGetted (config_type, _type, id);
		completed = progress >= config.completeNum;

		if (rewardGetted) {
			gold.gameObject.SetActive (false);
			diamond.gameObject.SetActive (false);
			gettedObj.SetActive (true);
			completeObj.transform.Find("Hook").gameObject.SetActive (true);
			btngetReward.SetActive (false);
		} else {
			gold.gameObject.SetActive(price.priceType == X_GameConfigs.PriceType.Gold);
			diamond.gameObject.SetActive(price.priceType == X_GameConfigs.PriceType.Diamond);
			// Both price labels are filled even though only one is visible. VIP players also see
			// the bonus as a green +amount, so 100 with a 0.5 bonus shows 100+50.
			gold.Find("price").GetComponent<UILabel>().text=price.price+((X_GameData.Viplv <= 0 ) ? " " : ("[00ff00]+"+(int)(price.price * VIpeffect)+"[-]"));
			diamond.Find("price").GetComponent<UILabel>().text=price.price+((X_GameData.Viplv <= 0 ) ? " " : ("[00ff00]+"+(int)(price.price * VIpeffect)+"[-]"));
			gettedObj.SetActive(false);
			completeObj.transform.Find("Hook").gameObject.SetActive (completed);
			btngetReward.SetActive(true);
			// An unclaimed row keeps the button visible, but it can be clicked only once progress
			// reaches the target.
			btngetReward.GetComponent<UIButton>().isEnabled=completed;

		}


	}
	
	
}

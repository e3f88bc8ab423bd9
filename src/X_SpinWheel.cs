using UnityEngine;
using System;

namespace GameSlyce
{
	public enum X_RewardType
	{
		Coin,
		Diamond,
	}

	[Serializable]
	public class X_RewardItem
	{
		public X_RewardType rewardType;
		public int rewardQuantity;
	}

	/// <summary>
	/// The lucky wheel's price in gems and its rewards, one a slice.
	/// </summary>
	public class X_SpinWheelConfigs : MonoBehaviour
	{
		public int Spincost;
		public X_RewardItem[] rewarItem;

		private static X_SpinWheelConfigs instance;
		public static X_SpinWheelConfigs Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<X_SpinWheelConfigs>();
				}
				return instance;
			}
		}
	}

	/// <summary>
	/// The wheel in the mini game window: turns to a slice picked at random, slowing to a stop, then
	/// hands the slice to the window. It stands still while the window is closed.
	/// </summary>
	public class X_SpinWheel : MonoBehaviour
	{
		public float spinTime = 3f;
		public int turns = 5;

		private int rewardIndex = -1;
		private float elapsed;
		private System.Random random = new System.Random();

		private static X_SpinWheel instance;
		public static X_SpinWheel Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<X_SpinWheel>();
				}
				return instance;
			}
		}

		public void StartSpin()
		{
			rewardIndex = random.Next(X_SpinWheelConfigs.Instance.rewarItem.Length);
			elapsed = 0;
		}

		void Update()
		{
			if (rewardIndex < 0)
				return;
			elapsed = Math.Min(elapsed + Time.deltaTime, spinTime);
			float left = 1 - elapsed / spinTime;
			float slice = 360f / X_SpinWheelConfigs.Instance.rewarItem.Length;
			float angle = (turns * 360f + rewardIndex * slice) * (1 - left * left);
			transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -angle));
			if (elapsed < spinTime)
				return;
			int index = rewardIndex;
			rewardIndex = -1;
			FindObjectOfType<X_UIMiniGame>().SpinProcessOver(index);
		}
	}
}

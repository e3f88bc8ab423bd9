/*
 * Static lookups over a car table text that Init loads. Each reader splits the text by newline and
 * takes row CarId*4+AttributeId+1, which is four rows per car, one per attribute, after one
 * leading row. It then splits that row by comma and parses one column. The damage helpers map a
 * damage value to a repair tier and scale that tier's base repair time by the VIP setting, and the
 * unlock helpers count or pick unlocked cars from X_GameData. Init must run before any parsing
 * method, since they all read PlayerCarOriginData.
 */
using System;
using UnityEngine;

public class X_CarData : MonoBehaviour {
	
	public static TextAsset PlayerCarAttribute;//文本资源
	/// <summary>
	/// Holds the whole table text after Init unloads the asset; every lookup splits it again.
	/// </summary>
	public static string PlayerCarOriginData;//文本
	public const int ValueNum = 8;
	[HideInInspector]
	public static float[] TopValue = {410f,8,70,35};

	/// <summary>
	/// These three arrays are indexed by the tier from getCarDamageLevel, 0 for light to 3 for
	/// heavy damage.
	/// </summary>
	public static float[] BaseRepaireTime = {30, 60, 120, 180 };
	public static int[] BaseRepaireCoinCost = { 100, 300, 400, 500 };
	public static int[] BaserepaireDiamondeFinishNow = {1, 2, 3, 5 };
	
	
	
	/// <summary>
	/// 获取汽车解锁类型
	/// </summary>
	/// <returns>0为普通解锁，1为钻石解锁</returns>
	/// <param name="CarId">Car identifier.</param>
	public static int CarUnlockType(int CarId)
	{
		int Index = 15;
		if(CarId<0 || CarId >= X_GameData.Carnum)
		{
			return -1;
		}
		else
		{
			char[] a = new char[1];
			a[0]='\n';
			// Unlock data sits in the car's first (attribute 0) row: column 15 holds the type, and
			// CarUnlockPrice reads column 16 for the price.
			string TmpStr1 = PlayerCarOriginData.Split(a)[(CarId*4)+1];
			
			char[] b = new char[1];
			b[0]=',';
			string[] resultTmp = TmpStr1.Split(b);
			
			if(resultTmp.Length<ValueNum)
				{
					return -1;
				}
				
			if(resultTmp[Index] != null)
				return int.Parse(resultTmp[Index]);
				
			return -1;
		}
	}
	
	/// <summary>
	/// 获取汽车解锁价格
	/// </summary>
	/// <returns>价格，当CarId不存在返回-1</returns>
	/// <param name="CarId">Car identifier.</param>
	public static int CarUnlockPrice(int CarId)
	{
		int Index = 16;
		if(CarId<0 || CarId >= X_GameData.Carnum)
		{
			return -1;
		}
		else
		{
			char[] a = new char[1];
			a[0]='\n';
			string TmpStr1 = PlayerCarOriginData.Split(a)[(CarId*4)+1];
			
			char[] b = new char[1];
			b[0]=',';
			string[] resultTmp = TmpStr1.Split(b);
			
			if(resultTmp.Length<ValueNum)
				{
					return -1;
				}
				
			if(resultTmp[Index] != null)
				return int.Parse(resultTmp[Index]);
				
			return -1;
		}
	}
	
	/// <summary>
	/// 获取指定车型 指定属性 指定等级的数值；等级为0为原始属性
	/// </summary>
	/// <returns>CarData数据，参数错误返回-1，数据为空返回0 </returns>
	/// <param name="CarId">Car identifier.</param>
	/// <param name="AttributeId">Attribute identifier.</param>
	/// <param name="LevelId">Level identifier.</param>
	public static float getCurrentCarValue(int CarId,int AttributeId,int LevelId)
	{
		float Ret = 0f;
		// Columns 2 to 6 hold levels 0 to 4; e.g. CarId 2, AttributeId 1, LevelId 3 reads row 10,
		// column 5. An empty cell yields 0.
		int Index = LevelId+2;
		
		if(CarId<0 || CarId >= X_GameData.Carnum)
		{
			return -1;
		}
		if(AttributeId<0 || AttributeId>3)
		{
			return -1;
		}
		if(LevelId<0 || LevelId>4)
		{
			return -1;
		}
		
		char[] a = new char[1];
		a[0]='\n';
		string TmpStr1 = PlayerCarOriginData.Split(a)[(CarId*4)+AttributeId+1];
		
		char[] b = new char[1];
		b[0]=',';
		string TmpStr2 = TmpStr1.Split(b)[Index];
		
		if(TmpStr2!=null && TmpStr2.CompareTo(string.Empty) !=0)
			return System.Convert.ToSingle(TmpStr2, System.Globalization.CultureInfo.InvariantCulture);
		else
		return Ret;
	}
	
	/// <summary>
	/// 获取指定车型，指定属性，指定升级等级的升级类型
	/// </summary>
	/// <returns>0代表金币升级，1代表钻石升级 参数错误返回-1</returns>
	/// <param name="CarId">Car identifier(0-28).</param>
	/// <param name="AttributeId">Attribute identifier(0-3).</param>
	/// <param name="ToLevel">To level(0-4).</param>
	public static int getUpgradeType(int CarId,int AttributeId,int ToLevel)
	{
		int Ret = 0;
		// Type columns interleave with price columns: ToLevel 0 to 4 reads columns 8, 10, 12, 14
		// and 16, while getUpgradePrice reads the column before each (7 to 15).
		int Index = ((ToLevel+1)*2)+6;
		
		if(CarId<0 || CarId >= X_GameData.Carnum)
		{
			return -1;
		}
		if(AttributeId<0 || AttributeId>3)
		{
			return -1;
		}
		if(ToLevel<0 || ToLevel>4)
		{
			return -1;
		}
		
		char[] a = new char[1];
		a[0]='\n';
		string TmpStr1 = PlayerCarOriginData.Split(a)[(CarId*4)+AttributeId+1];
		
		char[] b = new char[1];
		b[0]=',';
		string TmpStr2 = TmpStr1.Split(b)[Index];
		
		if(TmpStr2!=null)
			return  int.Parse(TmpStr2);
		else
		return Ret;
	}
	
	/// <summary>
	/// 获取指定车型 指定属性 至指定等级的升级价格
	/// </summary>
	/// <returns>升级价格 出错返回-1</returns>
	/// <param name="CarId">Car identifier.</param>
	/// <param name="AttributeId">Attribute identifier.</param>
	/// <param name="ToLevel">To level.</param>
	public static int getUpgradePrice(int CarId,int AttributeId,int ToLevel)
	{
		int Ret = 0;
		int Index = ((ToLevel+1)*2)+5;
		
		if(CarId<0 || CarId >= X_GameData.Carnum)
		{
			return -1;
		}
		if(AttributeId<0 || AttributeId>3)
		{
			return -1;
		}
		if(ToLevel<0 || ToLevel>4)
		{
			return -1;
		}
		
		char[] a = new char[1];
		a[0]='\n';
		string TmpStr1 = PlayerCarOriginData.Split(a)[(CarId*4)+AttributeId+1];
		
		char[] b = new char[1];
		b[0]=',';
		string TmpStr2 = TmpStr1.Split(b)[Index];
		
		if(TmpStr2!=null)
			return  int.Parse(TmpStr2);
		else
		return Ret;
	}

	public static int getFullUpgradePrice(int carId)
	{
		return 0;
	}
	
	public static float getCarDamageToRepaireTime(int carindex,int damage)
	{
		float ret =0f;
		
		int level = getCarDamageLevel(damage);
		// A negative tier (no repair needed, or damage above 100) leaves 0. Otherwise VIP level n
		// scales the time by vipset[n-1].carDamageOff; e.g. damage 30 gives tier 1 and base 60.
		if(level >=0)
			ret = BaseRepaireTime[level]*(X_GameData.Viplv<=0?1:X_GameManager.Instance.vipset[X_GameData.Viplv-1].carDamageOff);
		return ret;
	}
	/// <summary>
	/// 通过车辆损坏程度 获取修复分级
	/// </summary>
	/// <returns>-1为无损坏，0为轻度损坏...3为重度损坏</returns>
	/// <param name="damage">Damage.</param>
	public static int getCarDamageLevel(int damage)
	{
		// Tiers: 10 or less gives -1, 11 to 19 gives 0, 20 to 49 gives 1, 50 to 79 gives 2, 80 to
		// 100 gives 3, and anything above 100 gives -1.
		int ret =-1;
		if(damage <=10)
			ret = -1;
		else if(damage < 20)
			ret =0;
		else if(damage <50)
			ret =1;
		else if(damage < 80)
			ret = 2;
		else if(damage <=100)
			ret = 3;
		else
			ret = -1;
		return ret;
	}
	
	public static int OwnCarNum()
	{
		int Ret = 0;
		
		for(int i =0;i<X_GameData.Carnum;i++)
		{
			if(X_GameData.isCarUnlocked[i])
				Ret++;
		}
		
		return Ret;
	}
		/// <summary>
		///  get best car from  the range 
		/// </summary>
		/// <returns>the best car from the range</returns>
		/// <param name="Range">  the range of car</param>
		public static int GetBestIndexFromRange(X_GameConfigs.CarRange Range) {
			// Cars are grouped by consecutive index: C is 0 to 8, B 9 to 16, A 17 to 21 and S 22
			// to 27. The loop keeps the last unlocked index, so the highest one wins; -1 means
			// none is unlocked or the range matched no case.
			int ret =-1;
			int Start = 0;
			int Num =0;
			switch (Range) {
				case X_GameConfigs.CarRange.C:
					Start = 0;
					Num   =9;
					break;
				case X_GameConfigs.CarRange.B:
					Start =9;
					Num   =8;
					break;
				case X_GameConfigs.CarRange.A:
					Start =9+8;
					Num = 5;
					break;
				case X_GameConfigs.CarRange.S:
					Start = 9+8+5;
					Num = 6;
					break;
			}
			for(int i = Start;i<Start+Num;i++) {
				if(X_GameData.isCarUnlocked[i])
					ret = i;
			}
			return ret;
		}
	
		public static void Init()
		{
			// Only the text string is kept; the asset is then unloaded and unused resources
			// released, followed by a forced collection.
			PlayerCarAttribute = Resources.Load("GameData/CarData") as TextAsset;
			PlayerCarOriginData = PlayerCarAttribute.text;
            Resources.UnloadAsset(PlayerCarAttribute);
            PlayerCarAttribute = null;
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
}

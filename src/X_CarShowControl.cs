using UnityEngine;

/// <summary>
/// The garage's car stage: the 29 car models and their body materials, loaded from Resources once
/// and kept hidden until the garage shows one.
/// </summary>
public class X_CarShowControl : MonoBehaviour
{
	public static X_CarShowControl Instance;

	public GameObject[] AllCars { get; private set; }
	public Material[] CarBodyMaterial { get; private set; }

	void Awake()
	{
		Instance = this;
		AllCars = new GameObject[X_GameData.Carnum];
		CarBodyMaterial = new Material[X_GameData.Carnum];
	}

	public void InitCar()
	{
		for (int i = 0; i < X_GameData.Carnum; i++)
		{
			if (AllCars[i] == null)
			{
				AllCars[i] = Instantiate(Resources.Load("New_Project/Car" + i)) as GameObject;
				AllCars[i].transform.SetParent(transform);
				AllCars[i].SetActive(false);
			}
			if (CarBodyMaterial[i] == null)
			{
				CarBodyMaterial[i] = Resources.Load("Model/CarBodyMaterial/Body" + i) as Material;
			}
		}
	}
}

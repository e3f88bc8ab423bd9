using UnityEngine;

/// <summary>
/// The race's steering input; it holds the race UI, which shows once the tutorial is over.
/// </summary>
public class UserControlInput : MonoBehaviour
{
	public static UserControlInput _instance;
	public GameObject GameRunUI;

	void Awake()
	{
		_instance = this;
	}
}

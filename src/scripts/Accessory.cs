/*
 * Treats an accessory as glasses unless its object name contains "hat", and gives it a coin price.
 */
using UnityEngine;


public class Accessory : MonoBehaviour
{
	public string Type;
	public string DisplayName = string.Empty;
	public int Price = 30;

	private void Awake()
	{
		Type = "Glasses";
		if (name.Contains("hat"))
			Type = "Hat";
	}

}

/*
 * Dresses the player model with one hat and one pair of glasses by enabling only the matching
 * child objects. On Start it reads the saved selections, replaces any locked choice with "hat01"
 * or "glasses01", and applies the result. The menu controller also calls the setters directly
 * while the player previews accessories.
 */
using System.Collections.Generic;
using CalraTec.Entity;
using UnityEngine;
using MonstaMosh.Entity;

public class YetiCustomised : MonoBehaviour
{
	public List<Accessory> Glasses;
	public List<Accessory> Hats;

	[EntityLink(typeof ( Entity_Link_MainMenu ), "oEnt_IO")]	
	public Entity_IO oEnt_IO;

	[EntityLink(typeof ( Entity_Link_MainMenu ), "PlayerHead")]	
	public Transform PlayerHead;

	public void Start()
	{
		var hat = GetHat(oEnt_IO.oIO.SelectedHat);
		var glasses = GetGlasses(oEnt_IO.oIO.SelectedGlasses);

		// A saved name that matches no list entry gives null here, and that null is passed on to
		// IsGlassesUnlocked.
		if (!oEnt_IO.oIO.IsGlassesUnlocked(glasses))
			glasses = GetGlasses("glasses01");

		if (!oEnt_IO.oIO.IsHatUnlocked(hat))
			hat = GetHat("hat01");

		SetSelectedHat(hat);
		SetSelectedGlasses(glasses);
	}

	private Accessory GetHat(string hatName)
	{
		foreach (var accessory in Hats)
		{
			if (accessory.name == hatName)
				return accessory;
		}
		return null;
	}

	private Accessory GetGlasses(string glassesName)
	{
		foreach (var accessory in Glasses)
		{
			if (accessory.name == glassesName)
				return accessory;
		}
		return null;
	}

	public void SetSelectedHat(Accessory hat)
	{
		// Null falls back to the first hat, so the list must not be empty.
		if (hat == null)
			hat = Hats[0];

		foreach (var accessory in Hats)
		{
			// Matching is by object name, so only objects whose name equals the chosen one stay
			// enabled.
			accessory.gameObject.SetActive(accessory.name == hat.name);
		}
	}

	public void SetSelectedGlasses(Accessory glasses)
	{
		// Null falls back to the first pair of glasses, so the list must not be empty.
		if (glasses == null)
			glasses = Glasses[0];

		foreach (var accessory in Glasses)
		{
			accessory.gameObject.SetActive(accessory.name == glasses.name);
		}
	}
}

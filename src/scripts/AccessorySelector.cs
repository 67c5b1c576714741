/*
 * Holds a list of accessories with a cursor that wraps at both ends, and finds entries by object
 * name. The menu controller moves the cursor and reads the entry under it.
 */
using System.Collections.Generic;
using CalraTec.Entity;
using MonstaMosh.Entity;
using UnityEngine;

public class AccessorySelector : MonoBehaviour
{
	public Collider PreviousSelector;
	public Collider NextSelector;
	public int SelectedIndex;
	public string AccessoryName = string.Empty;
	public List<Accessory> Accessories = new List<Accessory>();

	[EntityLink(typeof ( Entity_Link_MainMenu ), "PlayerHead")]	
	public Transform PlayerHead;

	public void SelectNext()
	{
		SelectedIndex++;
		// The cursor wraps to the start: with 3 items, index 2 goes to 3 and then to 0.
		if (Accessories.Count <= SelectedIndex)
			SelectedIndex = 0;
	}

	public void SelectPrevious()
	{
		SelectedIndex--;
		// Wraps to the last item: with 3 items, index 0 goes to -1 and then to 2.
		if (SelectedIndex < 0)
			SelectedIndex = Accessories.Count - 1;
	}

	public Accessory GetSelectedAccessory()
	{
		return Accessories[SelectedIndex];
	}

	public Accessory GetAccessory(string accessoryName)
	{
		foreach (var accessory in Accessories)
		{
			if (accessory.name == accessoryName)
				return accessory;
		}
		return null;
	}

	public void SetSelectedIndex(Accessory selectedAccessory)
	{
		// IndexOf gives -1 when the accessory is not in the list.
		SelectedIndex = Accessories.IndexOf(selectedAccessory);
	}
}

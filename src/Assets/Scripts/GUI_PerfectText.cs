/*
 * Shows short feedback words in game by activating a text object, setting its text and playing the
 * InGameText animation. DisplayOneUp sets a flag that makes the next DisplayPositiveText call show
 * nothing, so the one-up message is not replaced straight away.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using CalraTec.Entity;
using MonstaMosh.Entity;
using MonstaMosh.Model;

namespace MonstaMosh.Model
{
public class GUI_PerfectText : MonoBehaviour
{
    [EntityLink(typeof(Entity_Link_InGame), "oBeatsBar")]
    public BeatsBar oBeatsBar;
    public TextMesh Text;
    public Animation TextAnimation;
    public GameObject TextGameObject;

    /// <summary>
    /// Set by DisplayOneUp and cleared by the next DisplayPositiveText call, which returns without
    /// showing text.
    /// </summary>
    private bool _hasDisplayedOneUp;

    private readonly List<string> _positiveTextChoices = new List<string>(){"perfect","nice","awesome"};
     
    public void DisplayWatch()
    {
        DisplayGenericText("watch");           
    } 
    
    public void DisplayPlay()
    {
        DisplayGenericText("play");
    }

    public void DisplayOneUp()
    {
        DisplayGenericText("one up");
        _hasDisplayedOneUp = true;
    }

    public void DisplayPositiveText()
    {
        if (_hasDisplayedOneUp)
        {
            _hasDisplayedOneUp = false;
            return;
        }
        // The int Range excludes the maximum, giving 0 to 2 for the three words, each equally
        // likely.
        var textChoice = UnityEngine.Random.Range(0, _positiveTextChoices.Count);
        DisplayGenericText(_positiveTextChoices[textChoice]);
    }

    private void DisplayGenericText(string genericText)
    {
        TextGameObject.SetActive(true);
        Text.text = genericText;
        TextAnimation.Play("InGameText");
    }
}
}

/*
 * Scene component whose only state is a reference to a BeatsLibrary_SO asset that holds the beat
 * layout data.
 */
using UnityEngine;

using MonstaMosh.Controller;
using MonstaMosh.Model;
namespace MonstaMosh.Model
{
    public class BeatsLibrary : MonoBehaviour
    {       
        public BeatsLibrary_SO oSO;

    }
}

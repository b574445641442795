/*
 * A Unity component whose public fields are set in the inspector. They hold the selection
 * visualization, a cursor texture, a shader, and prefabs for streets, units, trees and buildings.
 * The Header attributes only group these fields in the editor.
 */
using Warlord.UserInterface;
using UnityEngine;

namespace Warlord.Stage
{
    public class Assets : MonoBehaviour
    {
        [Header("Selection")]
        public SelectedCellVisualization Selection;
        /// <summary>
        /// Inside this class the simple name Cursor means this field and hides UnityEngine.Cursor,
        /// so that API has to be fully qualified here.
        /// </summary>
        public Texture2D Cursor;

        [Header("Shader")]
        public Shader SimpleColorShader;
        
        [Header("Street Prefabs")]
        public GameObject StreetPrefab;

        [Header("Units")]
        public GameObject Infantry;
        public GameObject Mech;
        public GameObject Tank;
        public GameObject Apc;
        public GameObject AntiAirTank;
        public GameObject Rockets;
        public GameObject Artillery;
        public GameObject Bomber;
        public GameObject Fighter;
        public GameObject TransportHelicoter;
        public GameObject Battleship;
        public GameObject TransportShip;

        [Header("Nature")]
        public GameObject Trees;
        
        [Header("Buildings")]
        public GameObject Factory;
        public GameObject Hq;
        public GameObject City;
        public GameObject Harbor;
        public GameObject Airport;
    }
}

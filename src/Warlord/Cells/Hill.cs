/*
 * Describes a land terrain type named after its class that raises its cell to height 6 and uses
 * green, full weight in the second channel, as its texture blend weights.
 */
using UnityEngine;

namespace Warlord.Cells
{
    public class Hill : ICellType
    {

        public Hill() {}
        
        public float GetHeight()
        {
            return 6f;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        public Color GetTextureBlendWeights()
        {
            return Color.green;
        }

        public bool IsWater()
        {
            return false;
        }
    }
}

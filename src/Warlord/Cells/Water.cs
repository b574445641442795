/*
 * Describes the only terrain type that reports IsWater true. It is named after its class, lowers
 * its cell to height -6 and uses blue, the third channel, as its blend weights.
 */
using UnityEngine;

namespace Warlord.Cells
{
    public class Water : ICellType
    {
        public Water() {}
        
        public float GetHeight()
        {
            return -6f;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        public Color GetTextureBlendWeights()
        {
            return Color.blue;
        }

        public bool IsWater()
        {
            return true;
        }
    }
}

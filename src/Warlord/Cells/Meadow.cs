/*
 * Describes a land terrain type named after its class that keeps its cell at height 0 and uses
 * red, full weight in the first channel, as its texture blend weights.
 */
using UnityEngine;

namespace Warlord.Cells
{
    public class Meadow : ICellType
    {

        public Meadow() {}
        
        public float GetHeight()
        {
            return 0f;
        }

        public string GetName()
        {
            return GetType().Name;
        }

        public Color GetTextureBlendWeights()
        {
            return Color.red;
        }

        public bool IsWater()
        {
            return false;
        }
    }
}

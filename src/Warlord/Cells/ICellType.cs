using UnityEngine;

namespace Warlord.Cells
{
    public interface ICellType
    {
        float GetHeight();

        string GetName();

        /// <summary>
        /// Returned as a Color whose channels are the terrain texture weights.
        /// </summary>
        Color GetTextureBlendWeights();

        /// <summary>
        /// Whether the cell is water.
        /// </summary>
        bool IsWater();
    }
}

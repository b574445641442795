/*
 * Maps a numeric score onto an eight-color scale that runs from dark green at the low end to red
 * at the high end. Scores outside the scale are clamped to the end colors.
 */
namespace Warlord.AI
{
    using UnityEngine;

    public static class ColorMapperService
    {
        private static Color[] colorMap = {
            new Color(65/255f, 135/255f, 18/255f), // dark green
            new Color(100/255f, 135/255f, 20/255f),
            new Color(127/255f, 135/255f, 20/255f),
            new Color(135/255f, 125/255f, 20/255f),
            new Color(135/255f, 102/255f, 20/255f),
            new Color(127/255f, 75/255f, 20/255f),
            new Color(127/255f, 50/255f, 20/255f),
            new Color(127/255f, 18/255f, 20/255f),
        };

        public static Color GetColor(float value)
        {
            int index = GetIndex(value);
            return colorMap[index];
        }

        /// <summary>
        /// The range from -100 to 100 is split into 8 steps of 25, and the index is round((value +
        /// 100) / 25). For example, 0 gives 4, 100 gives 8 and is clamped to 7, and -85 gives 0.6,
        /// which rounds to 1.
        /// </summary>
        private static int GetIndex(float value)
        {
            float min = -100f;
            float max = 100f;
            float range = max - min;

            int numberOfIndexes = ColorMapperService.colorMap.Length;
            float step = range / numberOfIndexes;
            int index = Mathf.RoundToInt((value - min) / step);

            index = index < 0 ? 0 : index;
            index = index >= numberOfIndexes ? numberOfIndexes - 1 : index;
            return index;
        }
    }
}

/*
 * Holds one shared instance of each terrain type, made once in the static constructor, and looks
 * them up by list position or by class name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Warlord.Cells
{
    public static class CellTypeFactory
    {
        public static List<ICellType> CellTypes;
        public static Dictionary<string, ICellType> CellTypeByName;

        static CellTypeFactory()
        {
            CellTypes = new List<ICellType>();
            
            // The order fixes the ids: Meadow 0, Hill 1, Water 2. An unknown id or name throws
            // from the list or dictionary.
            CellTypes.Add(new Meadow());
            CellTypes.Add(new Hill());
            CellTypes.Add(new Water());
            
            CellTypeByName = CellTypes.ToDictionary(ct => ct.GetName(), ct => ct);
        }

        public static ICellType GetByName(string name)
        {
            return CellTypeByName[name];
        }

        public static ICellType GetById(int id)
        {
            return CellTypes[id];
        }
    }
}

/*
 * Holds one shared instance of each building type, created once in the static constructor, and
 * looks them up by list position or by class name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Warlord.Buildings
{
    public static class BuildingTypeFactory
    {
        public static List<IBuildingType> BuildingTypes;
        public static Dictionary<string, IBuildingType> BuildingTypeByName;

        static BuildingTypeFactory()
        {
            BuildingTypes = new List<IBuildingType>();
            
            // The order fixes the ids used by GetById: City 0, Factory 1, Trees 2, Headquarter 3,
            // Harbor 4, Airport 5.
            BuildingTypes.Add(new City());
            BuildingTypes.Add(new Factory());
            BuildingTypes.Add(new Trees());
            BuildingTypes.Add(new Headquarter());
            BuildingTypes.Add(new Harbor());
            BuildingTypes.Add(new Airport());
            
            // Keys come from GetName, which returns the class name; two types with the same name
            // would make ToDictionary throw.
            BuildingTypeByName = BuildingTypes.ToDictionary(bt => bt.GetName(), bt => bt);
        }

        public static IBuildingType GetByName(string name)
        {
            // An unknown name throws KeyNotFoundException from the dictionary.
            return BuildingTypeByName[name];
        }

        public static IBuildingType GetById(int id)
        {
            // An id of -1 stands for no building and yields null; any other id outside 0 to 5
            // throws from the list indexer.
            if (id == -1)
            {
                return null;
            }
            return BuildingTypes[id];
        }
    }
}

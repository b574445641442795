using System;
using System.Collections.Generic;
using System.Linq;

namespace Warlord.Units
{
    /// <summary>
    /// Holds one shared instance of each unit type. A unit type's id is its index in UnitTypes.
    /// </summary>
    public static class UnitTypeFactory
    {
        public static List<IUnitType> UnitTypes;

        static UnitTypeFactory()
        {
            UnitTypes = new List<IUnitType>();

            // The order of these calls sets the ids used by GetById and the rows and columns of
            // the damage table in CombatCharacteristics.
            UnitTypes.Add(new Infantry());
            UnitTypes.Add(new Mech());
            UnitTypes.Add(new Tank());
            UnitTypes.Add(new Apc());
            UnitTypes.Add(new AntiAirTank());
            UnitTypes.Add(new Rockets());
            UnitTypes.Add(new Artillery());
            UnitTypes.Add(new Bomber());
            UnitTypes.Add(new Fighter());
            UnitTypes.Add(new TransportHelicopter());
            UnitTypes.Add(new Battleship());
            UnitTypes.Add(new TransportShip());
        }

        public static Dictionary<string, IUnitType> GetAllUnitTypesByName()
        {
            return UnitTypes.ToDictionary(ut => ut.GetName(), ut => ut);
        }

        public static IUnitType GetByName(string name)
        {
            // Throws when the name is not registered.
            return UnitTypes.Single(ut => ut.GetName() == name);
        }

        public static IUnitType GetById(int id)
        {
            return UnitTypes[id];
        }

        public static int GetId(IUnitType unitType)
        {
            return UnitTypes.IndexOf(unitType);
        }

        public static IUnitType GetByType(Type type)
        {
            return UnitTypes.Single(ut => ut.GetType() == type);
        }
    }
}

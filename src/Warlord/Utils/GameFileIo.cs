/*
 * Turns whole game states into files and back with BinaryFormatter: TotalData and its nested
 * record classes hold the camera, cells, teams, buildings, units, day, level name, screenshot and
 * time as plain fields. LoadLevel and SaveData wrap the two generic helpers, LoadSavefiles
 * collects every readable save, and GetLevelPaths lists the shipped levels. Positions are stored
 * as strings and types as names, so the data holds no Unity objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Warlord.Utils
{
    /// <summary>
    /// Reads and writes levels, saves and settings as binary files. Levels ship in the levels
    /// folder under streamingAssetsPath as .level files; saves are .dat files in persistentDataPath.
    /// </summary>
    public static class GameFileIo
    {
        public const string LevelsFolder = "levels";
        public const string LevelExtension = ".level";

        /// <summary>
        /// BinaryFormatter writes only [Serializable] classes, so each class in this graph carries
        /// the attribute, and a new nested record needs it too.
        /// </summary>
        [Serializable]
        public class TotalData
        {
            public Vector3Data CameraPosition;
            public Vector3Data CameraEuler;
            public List<CellData> CellData = new List<CellData>();
            public List<TeamData> TeamData = new List<TeamData>();
            public List<BuildingData> BuildingData = new List<BuildingData>();
            // A passenger follows right after its transporter on the same position.
            public List<UnitData> UnitData = new List<UnitData>();
            public int NumDay;
            public string LevelName;
            public byte[] Screenshot;
            public DateTime DateTime;
        }

        [Serializable]
        public class Vector3Data
        {
            public float X;
            public float Y;
            public float Z;
        }

        [Serializable]
        public class CellData
        {
            public int X;
            public int Z;
            public string CellType;
            public bool HasStreet;
        }

        [Serializable]
        public class TeamData
        {
            public int Id;
            public float AmountOfMoney;
        }

        [Serializable]
        public class BuildingData
        {
            // The coordinate key of the cell, HexCoordinates.ToString().
            public string Position;
            public string BuildingTypeName;
            public int TeamId;
            public float CaptureResistance;
        }

        [Serializable]
        public class UnitData
        {
            /// <summary>
            /// Same coordinate-key string as BuildingData.Position.
            /// </summary>
            public string Position;
            public string UnitTypeName;
            public int TeamId;
            public bool IsActive;
            public float Energy;
            public float Rotation;
        }

        public static TotalData LoadLevel(string path)
        {
            return ReadFromBinaryFile<TotalData>(path);
        }

        public static void SaveData(string path, TotalData data)
        {
            WriteToBinaryFile(path, data, false);
        }

        /// <summary>
        /// Save data by path of every readable .dat file, the most recently written first.
        /// </summary>
        public static Dictionary<TotalData, string> LoadSavefiles()
        {
            var saves = new Dictionary<TotalData, string>();
            var paths = Directory.GetFiles(Application.persistentDataPath, "*.dat").OrderByDescending(p => File.GetLastWriteTimeUtc(p));
            foreach (var path in paths)
            {
                try
                {
                    // Each loaded TotalData is a new object with reference equality, so Add never
                    // meets a duplicate key.
                    saves.Add(LoadLevel(path), path);
                }
                catch (Exception e)
                {
                    // A file that fails to open or deserialize is logged and left out, so one bad
                    // save does not stop the list.
                    Debug.LogWarning("skipping save file " + path + " " + e.Message);
                }
            }
            return saves;
        }

        public static List<string> GetLevelPaths()
        {
            var folder = Path.Combine(Application.streamingAssetsPath, LevelsFolder);
            // A missing levels folder yields an empty list instead of an exception.
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            // All paths share the same folder, so sorting the full paths orders the levels by file
            // name.
            return Directory.GetFiles(folder, "*" + LevelExtension).OrderBy(p => p).ToList();
        }

        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Create truncates an existing file; Append would add a second object after the first,
            // which ReadFromBinaryFile never reads. SaveData passes false, so each save replaces
            // the file.
            using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, objectToWrite);
            }
        }

        public static T ReadFromBinaryFile<T>(string filePath)
        {
            using (Stream stream = File.Open(filePath, FileMode.Open))
            {
                // Reads only the first object; the cast throws if the file holds a different type,
                // and Open throws if the file is missing.
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
    }
}

/*
 * Stores one PlayerData record as indented JSON in SaveData/PlayerData.json under the
 * application's persistent data path.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;

public static class LocalDatabase
{
    static string DataPath {
        get {
            return Application.persistentDataPath + "/SaveData";
        }
    }

    public static PlayerData LoadPlayerData()
    {
        if (!Directory.Exists(DataPath))
        {
            Directory.CreateDirectory(DataPath);
        }

        string filePath = DataPath + "/PlayerData.json";
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            return JsonConvert.DeserializeObject<PlayerData>(json);
        }
        // Null means nothing has been saved yet: MainMenu then shows login, and Profile logs it.
        return null;
    }

    public static void SavePlayerData(PlayerData playerData)
    {
        string json = JsonConvert.SerializeObject(playerData, Formatting.Indented);
        // Overwrites any earlier save. The SaveData directory must already exist, which a prior
        // LoadPlayerData call ensures.
        File.WriteAllText(DataPath + "/PlayerData.json", json);
    }
}

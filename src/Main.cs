using System.Collections.Generic;
using System.Linq;
using GameDataEditor;

/// <summary>
/// The game data. The single instance loads the game data file on first use.
/// </summary>
public class Main
{
    static Main single;

    public static Main Singleton()
    {
        if (single == null)
        {
            single = new Main();
            GDEDataManager.Init("gde_data");
        }
        return single;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("UserData", out data);
        return data;
    }

    // null past the last level.
    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        GDEDataManager.DataDictionary.TryGetCustom("Level" + level, out data);
        return data;
    }

    // The keys of that schema, in the file's order.
    public List<string> GetKeysBySchema(string schema)
    {
        return GDEDataManager.DataDictionary.Where(p => (string)((Dictionary<string, object>)p.Value)["_gdeSchema"] == schema).Select(p => p.Key).ToList();
    }

    public Dictionary<string, object> GetGameData()
    {
        return GDEDataManager.DataDictionary;
    }
}

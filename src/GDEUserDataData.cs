/*
 * Holds the player record, which Main.GetUserData reads under "UserData". Each field loads from
 * the entry with the same name.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The player's progress (schema "UserData"): level, car, coins, fuel and scene.
    /// </summary>
    public class GDEUserDataData : IGDEData
    {
        public int nowlevel;
        public string nowcar;
        /// <summary>
        /// The coin balance that the play-through prints after each purchase and win.
        /// </summary>
        public int money;
        public float gameOil;
        public string nowScene;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            dict.TryGetInt("nowlevel", out nowlevel);
            dict.TryGetString("nowcar", out nowcar);
            dict.TryGetInt("money", out money);
            dict.TryGetFloat("gameOil", out gameOil);
            dict.TryGetString("nowScene", out nowScene);
        }
    }
}

/*
 * Holds a level record. Key is the record's key, such as "Level2" as Main.GetNowLevelData builds
 * it, and each field is read from the entry with the same name.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A level of the game data (schema "LevelData"): its time, the best-time thresholds, the
    /// rewards, the stars won and the scene it belongs to.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        public float Time;
        public float g1st;
        public float g2st;
        public float g3st;
        public int money;
        public int exmoney;
        public int nowStars;
        /// <summary>
        /// ModeInfo.UnlockFreeMode reads this flag on level 2 to decide whether free mode is
        /// available.
        /// </summary>
        public bool isunlcok;
        public string belongscene;
        /// <summary>
        /// These three flags seed InGameMission.InitData's star states, in the order of indices 0
        /// to 2.
        /// </summary>
        public bool mission1Completed;
        public bool mission2Completed;
        public bool mission3Completed;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            dict.TryGetFloat("Time", out Time);
            dict.TryGetFloat("g1st", out g1st);
            dict.TryGetFloat("g2st", out g2st);
            dict.TryGetFloat("g3st", out g3st);
            dict.TryGetInt("money", out money);
            dict.TryGetInt("exmoney", out exmoney);
            dict.TryGetInt("nowStars", out nowStars);
            dict.TryGetBool("isunlcok", out isunlcok);
            dict.TryGetString("belongscene", out belongscene);
            dict.TryGetBool("mission1Completed", out mission1Completed);
            dict.TryGetBool("mission2Completed", out mission2Completed);
            dict.TryGetBool("mission3Completed", out mission3Completed);
        }
    }
}

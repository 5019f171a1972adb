using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// An item of the game data (schema "Item"): a paint or a wheel, and the base of a car.
    /// </summary>
    public class GDEItemData : IGDEData
    {
        public bool isunlcok;
        public int money;
        public Color paintcolor;
        public string resouce;
        public string icon;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            Key = dataKey;
            dict.TryGetBool("isunlcok", out isunlcok);
            dict.TryGetInt("money", out money);
            dict.TryGetColor("paintcolor", out paintcolor);
            dict.TryGetString("resouce", out resouce);
            dict.TryGetString("icon", out icon);
        }
    }
}

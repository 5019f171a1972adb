/*
 * Holds a car record of the game data. The base class loads the shared item fields, such as price,
 * lock flag and color, and this class then reads the car's own values from the same dictionary,
 * each under the key that matches its field name. Because a car is an item,
 * ItemListCtrl.CreateCarList can turn cars into item buttons.
 */
using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// A car of the game data (schema "Car"). A car is also an item: the car list loads it as one.
    /// </summary>
    public class GDECarData : GDEItemData
    {
        public string toshow;
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public List<GDEItemData> paint_list;
        public List<GDEItemData> wheel_list;
        public int upDateMoney;
        public float speed;
        public float speedAdd;
        public float handl;
        public float handlAdd;
        public int nowLevel;
        public string fullUpdatekey;
        public string buycarkeykey;
        public float buycarneedrealmoney;

        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            // Runs first: it sets Key and the item fields that the car list buttons read.
            base.LoadFromDict(dataKey, dict);
            dict.TryGetString("toshow", out toshow);
            // The current paint and wheel are item records, and the two lists below hold the
            // paints and wheels the car offers.
            dict.TryGetCustom("nowpaint", out nowpaint);
            dict.TryGetCustom("nowwheel", out nowwheel);
            dict.TryGetCustomList("paint_list", out paint_list);
            dict.TryGetCustomList("wheel_list", out wheel_list);
            dict.TryGetInt("upDateMoney", out upDateMoney);
            dict.TryGetFloat("speed", out speed);
            dict.TryGetFloat("speedAdd", out speedAdd);
            dict.TryGetFloat("handl", out handl);
            dict.TryGetFloat("handlAdd", out handlAdd);
            dict.TryGetInt("nowLevel", out nowLevel);
            dict.TryGetString("fullUpdatekey", out fullUpdatekey);
            dict.TryGetString("buycarkeykey", out buycarkeykey);
            dict.TryGetFloat("buycarneedrealmoney", out buycarneedrealmoney);
        }
    }
}

using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// A list of item buttons (cars, paints or wheels), copied from a template.
/// </summary>
public class ItemListCtrl : MonoBehaviour
{
    public ItemBuyButton template;
    public ItemBuyButton.ItemType type;
    public NewUnlockItem unlockItem;
    public List<ItemBuyButton> itemlist = new List<ItemBuyButton>();
    public int NowItemIndex = -1;

    // The old buttons are replaced.
    public void CreateList(List<GDEItemData> items)
    {
        foreach (var old in itemlist)
        {
            Destroy(old.gameObject);
        }
        itemlist.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            var button = (ItemBuyButton)Instantiate(template);
            button.transform.SetParent(transform, false);
            button.datalist = this;
            button.nowIndex = i;
            button.type = type;
            button.buyUnlcokButton = unlockItem;
            button.LoadData(items[i]);
            itemlist.Add(button);
        }
    }

    // A new car list selects none yet, so the first click on a car refreshes the page.
    public void CreateCarList(List<GDECarData> cars, int nowCar)
    {
        CreateList(cars.ConvertAll(car => (GDEItemData)car));
        NowItemIndex = -1;
        CheckSelect(itemlist[nowCar]);
    }

    public void CheckSelect(ItemBuyButton button)
    {
        foreach (var item in itemlist)
        {
            item.SelectImage.gameObject.SetActive(item == button);
        }
    }

    public void DefaultOnClick(int index)
    {
        itemlist[index].OnClick(false);
    }

    public void DefaultOnClick(GDEItemData item)
    {
        itemlist.Find(button => button.data.Key == item.Key).OnClick(false);
    }

    public void FreshCarData()
    {
        foreach (var item in itemlist)
        {
            item.LoadData(item.data);
        }
    }
}

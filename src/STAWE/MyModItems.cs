/*
 * A lazily created, scene-persistent singleton component that gives access to a static dictionary
 * of Item objects keyed by Item.name. AddItem fills the dictionary and GetItem reads from it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace STAWE

{
    public class MyModItems : MonoBehaviour
    {
        /// <summary>
        /// The dictionary is static, so it is shared through the class rather than owned by the
        /// singleton object.
        /// </summary>
        private static Dictionary<string, Item> items = new Dictionary<string, Item>();
        private static MyModItems instance { get; set; }
        //单例
        public static MyModItems GetInstance()
        {
            if (instance == null)
            {
                instance = new GameObject("MyModItems").AddComponent<MyModItems>();
                DontDestroyOnLoad(instance);
                //使得切换场景的时候该函数会保留不被销毁
            }
            return instance;
        }
        public void AddItem(Item item)
        {
            // Dictionary.Add throws ArgumentException when the name is already present, so each
            // item name can be added only once.
            items.Add(item.name, item);
            //把自定义的物品加入到字典中
        }
        public Item GetItem(string name)
        {
            Item item = new Item() { name = null, Kind = Item.kind.Other };
            // TryGetValue always assigns the out variable, setting it to null when the name is
            // absent. The placeholder built above is therefore never returned, and an unknown name
            // yields null. A null name throws ArgumentNullException.
            items.TryGetValue(name, out item);
            return item;
        }
    }
}

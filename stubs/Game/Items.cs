// Stand-in for the game's items: drops in the world, their item data, the item database the host
// fills, and the inventory type. Items are not simulated beyond what the mod reads.
using System.Collections.Generic;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
    public static readonly List<ItemDrop> s_instances = new List<ItemDrop>();

    public bool m_autoPickup = true;
    public ItemData m_itemData = new ItemData();

    /// <summary>The prefab's name from an instance's: "Wood(Clone)" gives "Wood".</summary>
    public string GetPrefabName(string name)
    {
        int clone = name.IndexOf("(Clone)");
        return clone < 0 ? name : name.Substring(0, clone);
    }

    private void Awake()
    {
        s_instances.Add(this);
    }

    public class ItemData
    {
        public GameObject m_dropPrefab;
        public SharedData m_shared = new SharedData();

        public Sprite GetIcon()
        {
            return m_shared.m_icon;
        }

        public class SharedData
        {
            /// <summary>A localization token such as "$item_wood".</summary>
            public string m_name;
            public Sprite m_icon;
        }
    }
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;

    /// <summary>The item prefabs, each with an ItemDrop; filled by the host.</summary>
    public List<GameObject> m_items = new List<GameObject>();

    public GameObject GetItemPrefab(string name)
    {
        return m_items.Find(prefab => prefab.name == name);
    }

    private void Awake()
    {
        instance = this;
    }
}

public class Inventory
{
}

// Stand-in for the game's inventory window: its Awake builds what the game's prefab brings (the
// player grid and the container's take-all button with a localized label and a tooltip); the host
// shows or hides it and opens or closes a container. It moves no items.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InventoryGui : MonoBehaviour
{
    public static InventoryGui instance;

    public RectTransform m_player;
    public Button m_takeAllButton;
    public ItemDrop.ItemData m_dragItem;
    public GameObject m_dragGo;
    public int m_dragAmount;

    /// <summary>Stand-in state, set by the host: the window is shown, a container is open.</summary>
    public bool m_shown;
    public bool m_containerOpen;

    /// <summary>Stand-in: counts the take-all button's clicks, since no items are moved.</summary>
    public int m_takeAllClicks;

    public static bool IsVisible()
    {
        return instance != null && instance.m_shown;
    }

    public bool IsContainerOpen()
    {
        return m_containerOpen;
    }

    /// <summary>Puts the item on the pointer, or with null takes it off, so that it stays in its slot.</summary>
    public void SetupDragItem(ItemDrop.ItemData item, Inventory inventory, int amount)
    {
        if (m_dragGo != null) Destroy(m_dragGo);
        m_dragGo = null;
        m_dragItem = item;
        m_dragAmount = amount;
        if (item == null) return;

        // The icon is not laid out until the pointer moves, so its rect is collapsed.
        m_dragGo = Child("drag", transform, 0f, 0f, 0f, 0f).gameObject;
        Child("icon", m_dragGo.transform, 0f, 0f, 0f, 0f);
    }

    private void Awake()
    {
        instance = this;

        // Screen units, y upwards: the player grid in the upper left, the container below it.
        m_player = Child("Player", transform, 80f, 480f, 570f, 300f);
        RectTransform container = Child("Container", transform, 80f, 100f, 570f, 300f);

        RectTransform takeAll = Child("TakeAll", container, 410f, 10f, 150f, 30f);
        m_takeAllButton = takeAll.gameObject.AddComponent<Button>();
        m_takeAllButton.onClick.AddListener(() => m_takeAllClicks++);
        takeAll.gameObject.AddComponent<UITooltip>();

        RectTransform label = Child("Text", takeAll, 0f, 0f, 150f, 30f);
        label.gameObject.AddComponent<TMP_Text>().text = "$inventory_takeall";
        label.gameObject.AddComponent<Localize>();
    }

    private static RectTransform Child(string name, Transform parent, float x, float y, float width, float height)
    {
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.parent = parent;
        rect.anchorMin = rect.anchorMax = rect.pivot = new Vector2(0f, 0f);
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }
}

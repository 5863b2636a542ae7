/*
 * Models snap-in context menus as a tree: SnapinMenu is a collection of SnapinMenu entries, and
 * SnapinMenuItem derives from it so an item can hold its own sub-entries. A static MenuItems list
 * is shared by every menu and serves as a registry of command items by CommandID. That registry is
 * filled both by the auto-numbering constructor and by Add. Click handlers are stored per item and
 * run through FireClick with the node the menu belongs to.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Quest.MMC.External;
using System.Runtime.CompilerServices;

namespace Quest.MMC.Menu
{
  public class SnapinMenu : System.Collections.CollectionBase
  {
    private CONTEXTMENUTYPE_PRIMARY m_type;

    /// <summary>
    /// This is the default constructor.
    /// </summary>
    public SnapinMenu()
    {
    }

    /// <summary>
    /// This is the default constructor for a context menu.
    /// </summary>
    /// <param name="type">The location where the menus are being inserted.</param>
    public SnapinMenu(CONTEXTMENUTYPE_PRIMARY type)
    {
      m_type = type;
    }

    public CONTEXTMENUTYPE_PRIMARY TypeID
    {
      get
      {
        return m_type;
      }
    }

    /// <summary>
    /// Shared by all menus; the setter replaces the whole registry, so IDs later derived from its
    /// count follow the new list's size.
    /// </summary>
    private static ArrayList s_menuItems = new ArrayList();
    public static ArrayList MenuItems
    {
      get
      {
        return s_menuItems;
      }
      set
      {
        s_menuItems = value;
      }
    }

    /////////////////////////////////////////////

    public void Add(SnapinMenu menuItem)
    {
      // Separators go into this menu's own list but are never registered, and they keep CommandID
      // 0. A linear scan by CommandID keeps the registry unique, so an item the auto-numbering
      // constructor already added is not added again.
      if (menuItem is SnapinMenuItem && !(menuItem is SnapinSeparatorMenuItem))
      {
        //build list of unique menu items
        bool alreadyListed = false;
        foreach (SnapinMenuItem item in SnapinMenu.MenuItems)
          if (item.CommandID == (menuItem as SnapinMenuItem).CommandID)
          {
            alreadyListed = true;
            break;
          }
        if (!alreadyListed)
          SnapinMenu.MenuItems.Add(menuItem);
      }
      // Appended whether or not it was registered, so one item can appear in several menus.
      base.InnerList.Add(menuItem);
    }

    public SnapinMenu this[int index]
    {
      get
      {
        return (SnapinMenu) InnerList[index];
      }
      set
      {
        InnerList[index] = value;
      }
    }

    public int Count
    {
      get
      {
        return base.InnerList.Count;
      }
    }
  }

  public class SnapinMenuEventArgs : EventArgs
  {
    private SnapinNode m_node = null;

    public SnapinMenuEventArgs(SnapinNode node)
    {
      m_node = node;
    }
    public SnapinNode Node
    {
      get
      {
        return m_node;
      }
    }
  }

  public class SnapinMenuItem : SnapinMenu
  {
    private string m_displayName = "";
    private string m_description = "";
    private int m_commandID = 0;

    public SnapinMenuItem()
    {
    }

    public SnapinMenuItem(string displayName, string description, SnapinMenuHandler handler)
    {
      m_displayName = displayName;
      m_description = description;
      m_clickHandler = handler;
      // Registering first makes the ID the new list size: the first item built this way gets 1,
      // the third gets 3.
      SnapinMenu.MenuItems.Add(this);
      m_commandID = SnapinMenu.MenuItems.Count;
    }

    public SnapinMenuItem(string displayName, string description, int commandID, SnapinMenuHandler handler)
    {
      m_displayName = displayName;
      m_description = description;
      m_clickHandler = handler;
      // An explicit ID enters the registry only when the item is passed to Add.
      m_commandID = commandID;
    }

    internal void FireClick(object sender, SnapinMenuEventArgs e)
    {
      m_clickHandler(sender, e);
    }

    public string DisplayName
    {
      get
      {
        return m_displayName;
      }
      set
      {
        m_displayName = value;
      }
    }

    public string Description
    {
      get
      {
        return m_description;
      }
      set
      {
        m_description = value;
      }
    }

    public int CommandID
    {
      get
      {
        return m_commandID;
      }
    }

    private bool m_enabled = true;
    public bool Enabled
    {
      get
      {
        return m_enabled;
      }
      set
      {
        m_enabled = value;
      }
    }
    private event SnapinMenuHandler m_clickHandler;
    public event SnapinMenuHandler Click
    {
      add
      {
        m_clickHandler += value;
      }
      remove
      {
        m_clickHandler -= value;
      }
    }
  }

  public class SnapinSeparatorMenuItem : SnapinMenuItem
  {
    public SnapinSeparatorMenuItem()
    {
    }
  }
}

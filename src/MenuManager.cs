using System.Collections;
using UnityEngine;

/// <summary>
/// Opens screens: a push places a fresh copy of the screen's prefab on top of a stack kept in the
/// NavigationManager, and a pop destroys the top copy and makes the screen below current again.
/// </summary>
public class MenuManager : MonoBehaviour
{
    const string MenuStackKey = "Menus";
    static MenuManager instance;
    // The screens' prefabs, one for each state.
    public BaseMenu[] menus;
    NavigationManager navigationManager = new NavigationManager();

    public static MenuManager Instance { get { return instance == null ? instance = FindObjectOfType<MenuManager>() : instance; } }

    Stack MenuStack
    {
        get
        {
            if (!navigationManager.navigationStacks.ContainsKey(MenuStackKey))
            {
                navigationManager.navigationStacks.Add(MenuStackKey, new Stack());
            }
            return navigationManager.navigationStacks[MenuStackKey];
        }
    }

    public void PushMenu(GameManager.GameState state)
    {
        GameManager.Instance.previousState = GameManager.Instance.currentState;
        GameManager.Instance.currentState = state;
        BaseMenu prefab = System.Array.Find(menus, menu => menu.state == state);
        MenuStack.Push(Instantiate(prefab, transform));
    }

    public void PopMenu()
    {
        BaseMenu top = (BaseMenu)MenuStack.Pop();
        Destroy(top.gameObject);
        GameManager.Instance.previousState = top.state;
        GameManager.Instance.currentState = ((BaseMenu)MenuStack.Peek()).state;
    }
}

/*
 * Runs the pause menu. When Escape is pressed and no menu is open, Update adds a Menu component,
 * passes it the skin, pauses the game and sets menu_open. While the menu is open, OnGUI shows the
 * level code. It also shows a Back button whenever no SubMenu is enabled. Back disables every
 * SubMenu, removes the Menu and unpauses. If the Menu component disappears some other way, Update
 * notices and unpauses.
 */
using UnityEngine;


/* Manages opening and selection of the appropriate sub menu
 * */
public class EscMenu : MonoBehaviour {
    public GUISkin skin;
    public string code = "!!!!!!!!";

    bool menu_open;
    SubMenu[] submenus;

    void Start() {
        submenus = GetComponents<SubMenu>();

        // Every SubMenu starts disabled, so the Back button shows until one of them is enabled.
        foreach(SubMenu sub in submenus) {
            sub.enabled = false;
        }

        Screen.lockCursor = true;
        Game.Unpause();
    }

    void OnGUI() {
        GUI.depth = 0;
        GUI.skin = skin;

        if(! menu_open) {
            return;
        }

        bool back_menu = true;

        GUI.Label(new Rect(Screen.width/2 -75, Screen.height/4, 250, 30), "Level Code: "+code);

        // Any single enabled SubMenu hides the Back button.
        foreach(SubMenu sub in submenus) {
            if(sub.enabled) {
                back_menu = false;
            }
        }

        if(back_menu) {
            if(GUI.Button(new Rect(Screen.width/4, Screen.height/4, 80, 30), "Back")) {
                Game.Unpause();
                foreach(SubMenu sub in submenus) {
                    sub.enabled = false;
                }
                Destroy(GetComponent<Menu>());
                menu_open = false;
            }
        }
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && ! menu_open) {
            gameObject.AddComponent<Menu>();
            GetComponent<Menu>().skin = skin;
            Game.Pause();
            menu_open = true;
        }

        // If the Menu was destroyed elsewhere, the flag would otherwise stay set, and the game
        // would stay paused with Escape ignored.
        if(menu_open && ! (GetComponent<Menu>())) {
            menu_open = false;
            Game.Unpause();
        }
    }
}

/*
 * Lists the pages a menu can show, plus None.
 */
using UnityEngine;

public enum menuPage {None, Main, Reset, LoadGame, SaveGame, Settings, Debugging, Quit, help };

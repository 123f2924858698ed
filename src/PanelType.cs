/*
 * Tags a UI panel object with one of twelve screen kinds it represents.
 */
using UnityEngine;

public class PanelType : MonoBehaviour
{
    public Type panelType;

    public enum Type
    {
        MainMenu = 0, GameMenu = 1, Sets = 2, Levels = 3, Complete = 4, Busted = 5, Pause = 6, Settings = 7, Shop = 8, PopUp = 9, PopUpTutorial = 10, PopUpScore = 11
    }
}

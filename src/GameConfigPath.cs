/*
 * Holds the Resources path of the UI root prefab and a UI camera depth.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameConfigPath
{
    public const string UIROOT = "UI/UI Root";
    public static int UICAMERADEPTH = 1;
}

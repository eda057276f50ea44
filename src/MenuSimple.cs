using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The main menu's controller: the tables the player can choose, what is selected, the menu's
/// panels and buttons as the menu scene holds them, and the tile that was tapped to unlock.
/// On the message pane, its unlockTapped handler is the pane's Unlock button.
/// </summary>
public class MenuSimple : MonoBehaviour
{
    // The tables, by tile position: sprite, room name, shown name, lock, price and coin bonus.
    public static string[] tables = { "tablegears", "tablehelicopter", "tablePoolRoom", "tableredstairs", "tablepreparade", "tablecupwarsAR" };
    public static string[] tableNames = { "gears", "helicopter", "PoolRoom", "redstairs", "preparade", "cupwarsAR" };
    public static string[] tableRealNames = { "Gears", "Helicopter", "Pool Room", "Red Stairs", "Parade", "AR Table" };
    public static bool[] tableLocks = { false, true, true, true, true, false };
    public static int[] tableLockAmounts = { 0, 250, 500, 750, 1000, 0 };
    public static float[] tableBonus = { 1f, 1.5f, 2f, 2.5f, 3f, 1f };
    public static int tableSelected;
    public static int objectSelected;

    // The tile tapped to unlock, as TableSelect and StorySelect leave it for the Unlock button.
    public static int tappedArrayPos;
    public static int arrayPosTapped;
    public static int tableSelectedTapped;
    public static string nameTapped;
    public static GameObject UnlockImageSelected;
    public static GameObject tblSelImage;
    public static Sprite tblSelSprite;
    public static Sprite tblSpriteTapped;
    public static Vector3 explodePosition;

    public static GameObject objImage { get { return find("objImage"); } }
    public static GameObject tblImage { get { return find("tblImage"); } }
    public static GameObject FlipIt { get { return find("FlipIt"); } }
    public static GameObject selStory { get { return find("selStory"); } }
    public static GameObject selTable { get { return find("selTable"); } }
    public static GameObject messagePane { get { return find("messagePane"); } }
    public static GameObject messagePaneMessage { get { return find("messagePaneMessage"); } }
    public static GameObject buttonUnlock { get { return find("buttonUnlock"); } }
    public static GameObject buttonGetCoins { get { return find("buttonGetCoins"); } }
    public static GameObject buttonOk { get { return find("buttonOk"); } }
    public static GameObject buttonCancel { get { return find("buttonCancel"); } }
    public static GameObject cameraPlaneStatic { get { return find("cameraPlaneStatic"); } }
    public static GameObject backgroundStatic { get { return find("backgroundStatic"); } }

    /// <summary>The active scene's object of this name, shown or hidden.</summary>
    public static GameObject find(string name)
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Transform found = find(root.transform, name);
            if (found != null) return found.gameObject;
        }
        return null;
    }

    static Transform find(Transform parent, string name)
    {
        if (parent.name == name) return parent;
        foreach (Transform child in parent)
        {
            Transform found = find(child, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// The Unlock button: pays the tapped table's or story's price in flip coins, frees it for the
    /// player and shows its tile unlocked; an unlocked table is chosen.
    /// </summary>
    public void unlockTapped()
    {
        if (GameSparksManager.unlockType == "table")
        {
            GlobalScript.flipCoins -= tableLockAmounts[tappedArrayPos];
            tableLocks[tappedArrayPos] = false;
            // The unlocked table becomes the chosen one, as a tap on its tile makes it.
            tableSelected = tableSelectedTapped;
            GlobalScript.tableBonus = tableBonus[tableSelectedTapped];
            tblImage.GetComponent<Image>().sprite = tblSpriteTapped;
            GlobalScript.roomSelected = nameTapped;
            PlayerPrefs.SetString("roomSelected", GlobalScript.roomSelected);
            PlayerPrefs.SetInt("roomSelectedPos", arrayPosTapped);
        }
        else if (GameSparksManager.unlockType == "story")
        {
            GlobalScript.flipCoins -= GameSparksManager.sm_lockamounts[tappedArrayPos];
            GameSparksManager.sm_locked[tappedArrayPos] = false;
        }
        GlobalScript.refreshShownFlipCoins();
        UnlockImageSelected.SetActive(false);
        Destroy(Instantiate(Resources.Load("UnlockExplosion", typeof(GameObject)), explodePosition, Quaternion.identity), 1f);
        messagePane.SetActive(false);
    }
}

/*
 * Turns the live scene into text: five status lines from GUIManager, GameManager, Time and the UI
 * components, then one "asked:" line per entry in Engine.messages, then the brick screen. The
 * screen is built by collecting every active Transform named "Dot", rounding its world position to
 * a cell, and printing 20 rows of 10 cells from the top row down. Program clears Engine.messages
 * after each print, so each frame lists only what was asked since the last screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The renderer's part: the heads-up display, the open menus, what the device and service
/// stand-ins were asked, and the 10 by 20 brick screen drawn from the live dots.
/// </summary>
public static class TextScreen
{
    public static string Draw()
    {
        GUIManager gui = GUIManager.Instance;
        List<string> lines = new List<string>();
        // Only the level and speed fields go through Shown; the score fields print their text as
        // it is.
        lines.Add("score " + gui.currentScore.text + "  high score " + gui.highScore.text + "  "
            + Shown(gui.levelLabel) + " " + Shown(gui.level) + "  " + Shown(gui.speedLabel) + " " + Shown(gui.speed) + "  "
            + gui.statusGameLabel.text + " " + gui.statusGameValue.text + (gui.playerHealth.activeSelf ? "  lives " + Lives(gui) : ""));
        lines.Add("shell " + gui.menuStatus + "  choosing " + gui.selectGameStatus + "  playing " + GameManager.Instance.playGameStatus
            + "  menus" + Menus(gui) + "  exit button " + gui.exitBtnLabel.text.Replace('\n', ' '));
        // A time scale of exactly 0 reads as pause on. An alpha of exactly 1 reads as lit, and any
        // other value, such as Scene's 70 / 255, reads as dimmed.
        lines.Add("pause " + (Time.timeScale == 0f ? "on" : "off") + ", icon " + (gui.pauseImage.color.a == 1f ? "lit" : "dimmed")
            + ", PAUSE text " + (gui.pauseNotification.enabled ? "shown" : "hidden")
            + (gui.pauseNotification.GetComponent<Framework.TextOnOff>().enabled ? " blinking" : "")
            + "  boy " + (gui.boyAnimator.GetBool("action") ? "in action" : "idle"));
        // Only entry 0 of each button list is sampled. Sprite names are the field names that Scene
        // gave them.
        lines.Add("skin " + gui.casingImage.sprite.name + ", " + gui.listNormalButtonControl[0].sprite.name + ", "
            + gui.listPressedButtonControl[0].spriteState.pressedSprite.name + ", " + gui.listNormalButtonSetting[0].sprite.name
            + ", text " + Describe(gui.listTextButton[0].color) + ", title " + Describe(gui.titleGame.color));
        lines.Add("sound icon " + (gui.audioImage.color.a == 1f ? "lit" : "dimmed") + "  " + gui.vibrateStatus.text.Replace('\n', ' ')
            + ", icon " + (gui.vibrationImage.color.a == 1f ? "lit" : "dimmed"));
        foreach (string message in Engine.messages)
        {
            lines.Add("asked: " + message);
        }
        bool[,] lit = new bool[10, 20];
        // FindObjectsOfType returns only active objects, so prefab dots and a hidden gridMino stay
        // dark. Several dots on one cell simply light it once.
        foreach (Transform dot in Object.FindObjectsOfType<Transform>())
        {
            // Rounding maps a position such as (3.4, 7.6) to cell (3, 8). Negative or out-of-range
            // cells are skipped below.
            Vector2 cell = FunctionLibrary.Round(dot.position);
            if (dot.name == "Dot" && 0 <= cell.x && cell.x < 10 && 0 <= cell.y && cell.y < 20)
            {
                lit[(int)cell.x, (int)cell.y] = true;
            }
        }
        // Rows are printed from y = 19 down, so the top of the screen comes first.
        for (int y = 19; y >= 0; y--)
        {
            char[] row = new char[10];
            for (int x = 0; x < 10; x++)
            {
                row[x] = lit[x, y] ? '#' : '.';
            }
            lines.Add("|" + new string(row) + "|");
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// A blinking label reads as blanks while it is hidden.
    /// </summary>
    static string Shown(Text text)
    {
        // Blanks of the same length keep the fields aligned; "Level" becomes five spaces.
        return text.gameObject.activeSelf ? text.text : new string(' ', text.text.Length);
    }

    static string Lives(GUIManager gui)
    {
        string icons = "";
        foreach (Transform icon in gui.playerHealth.transform)
        {
            // One character per child in child order: "o" when active, "-" when not.
            icons += icon.gameObject.activeSelf ? "o" : "-";
        }
        return icons;
    }

    static string Menus(GUIManager gui)
    {
        string menus = "";
        foreach (GameObject menu in new[] { gui.notificationMenu, gui.feedbackMenu, gui.settingMenu, gui.exitMenu, gui.finishMenu })
        {
            if (menu.activeSelf)
            {
                menus += " " + menu.name;
            }
        }
        if (gui.finishMenu.activeSelf)
        {
            menus += " (score " + gui.currentScoreFinishMenu.text + ", high score " + gui.highScoreFinishMenu.text + ")";
        }
        // With no menu open the result is " none", keeping the leading space that the entries
        // have.
        return menus.Length > 0 ? menus : " none";
    }

    static string Describe(Color color)
    {
        // Channels are scaled back to 0–255 and rounded; an alpha of 70 / 255 would read as 70.
        return "rgb(" + Mathf.Round(color.r * 255) + "," + Mathf.Round(color.g * 255) + "," + Mathf.Round(color.b * 255) + ")";
    }
}

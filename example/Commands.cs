// The player's commands on the running scene: show, tap X Y, click Type.member, type Type.field.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Letters that show prints for cells, picked by a cell's resourceIndex: index 0 prints 'B' and
    /// index 2 prints 'P', so resourceIndex must lie in 0..4.
    /// </summary>
    private static readonly string _colours = "BGPRY";

    /// <summary>
    /// Dispatches on the first space-separated word and returns the text to print, or "" when there
    /// is nothing to report. A blank line trims to "" and lands in the empty case.
    /// </summary>
    public static string execute(string line)
    {
        // Arguments must be separated by exactly one space. A missing argument to click or type
        // makes words[1] throw IndexOutOfRangeException, and this escapes execute.
        string[] words = line.Trim().Split(' ');
        switch (words[0])
        {
            case "show":
                return show();
            case "tap":
                // A tap is refused while any active object carries a BaseDialog. The first one
                // found in scene order names the cover in the reply.
                BaseDialog cover = Engine.sceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BaseDialog>()).FirstOrDefault(d => d != null);
                // The withdraw dialog is also looked up by its type name through find. It
                // therefore counts as a cover whether or not it derives from BaseDialog.
                if (cover != null || find("WithdrawMainDialog", out _) != null)
                {
                    return "the board is covered by " + (cover != null ? cover.GetType().Name : "WithdrawMainDialog") + "\n";
                }
                // Matches x to the column and y to the row, the same coordinates show prints: "tap
                // 3 0" hits column 3 of the bottom row. The coordinates are parsed inside the
                // lambda, so with no live cells a bad number is never parsed and the reply is "no
                // cell".
                GameCell cell = cells().FirstOrDefault(c => c.GetGameCellData().x == int.Parse(words[1]) && c.GetGameCellData().y == int.Parse(words[2]));
                if (cell == null)
                {
                    return "no cell at " + words[1] + " " + words[2] + "\n";
                }
                cell.OnItemClick();
                // An empty reply means the cell's click handler was called.
                return "";
            case "click":
                return click(words[1]);
            case "type":
                // The field is read by reflection through GetField(string), which sees public
                // fields only. It must hold an InputField, or the command fails with the same
                // reply as a missing component.
                Component target = find(words[1], out string field);
                if (target == null || !(target.GetType().GetField(field)?.GetValue(target) is InputField input))
                {
                    return "no input field " + words[1] + "\n";
                }
                // The line is split into at most three pieces, so the text keeps its spaces: "type
                // Form.code ab cd" sets "ab cd". With no text given, ElementAtOrDefault yields
                // null and the field is set to "".
                input.text = line.Trim().Split(' ', 3).ElementAtOrDefault(2) ?? "";
                return "";
            case "":
                return "";
        }
        return "unknown command: " + words[0] + "\n";
    }

    /// <summary>
    /// The active component named by "Type.member" or "Type#2.member" (the second one).
    /// </summary>
    private static Component find(string name, out string member)
    {
        // Splits at the first dot only, so "A.b.c" gives member "b.c". With no dot, member is ""
        // and the component alone is looked up.
        string[] parts = name.Split('.', 2);
        member = parts.Length > 1 ? parts[1] : "";
        string[] type = parts[0].Split('#');
        // "#2" gives index 1 and no '#' gives 0. "#0" gives -1, for which ElementAtOrDefault
        // returns null.
        int index = type.Length > 1 ? int.Parse(type[1]) - 1 : 0;
        // Counts matching components across active objects in scene order. Types are compared by
        // short name only.
        return Engine.sceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.components)
            .Where(c => c.GetType().Name == type[0]).ElementAtOrDefault(index);
    }

    /// <summary>
    /// Presses what the scene wires to that handler: a method is called with null event data, a
    /// Button field's onClick is invoked.
    /// </summary>
    private static string click(string name)
    {
        Component target = find(name, out string member);
        if (target == null)
        {
            return "nothing active to click: " + name + "\n";
        }
        // A Button field wins over a method of the same name. Fields are searched public only, but
        // the method search below includes non-public instance methods.
        if (target.GetType().GetField(member)?.GetValue(target) is Button button)
        {
            button.onClick.Invoke();
            return "";
        }
        // If several overloads share the name, GetMethod throws AmbiguousMatchException, which is
        // not caught here.
        MethodInfo method = target.GetType().GetMethod(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null)
        {
            return "no handler " + name + "\n";
        }
        try
        {
            // Every argument is null. Reflection passes a zero-initialized value for value-type
            // parameters, so an int parameter gets 0 and an event-data parameter gets null.
            method.Invoke(target, new object[method.GetParameters().Length]);
        }
        catch (TargetInvocationException e)
        {
            // Only exceptions thrown inside the handler are caught. They are logged unwrapped, and
            // the command still returns "".
            Debug.LogException(e.InnerException);
        }
        return "";
    }

    /// <summary>
    /// Cells still in the scene but flagged by isDestroy are excluded, so they are neither tapped
    /// nor drawn.
    /// </summary>
    private static GameCell[] cells()
    {
        return Engine.sceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GameCell>())
            .Where(c => c != null && !c.isDestroy()).ToArray();
    }

    /// <summary>
    /// Walks parent links upward, prepending each name. "TextCurrentScore" under ProgressBar under
    /// FightWindow gives "FightWindow/ProgressBar/TextCurrentScore".
    /// </summary>
    private static string path(GameObject gameObject)
    {
        string result = gameObject.name;
        for (Transform parent = ((RectTransform)gameObject.transform).parent; parent != null; parent = ((RectTransform)parent).parent)
        {
            result = parent.gameObject.name + "/" + result;
        }
        return result;
    }

    /// <summary>
    /// The screen: open dialogs and popups, texts, images and input fields of active objects, and
    /// the board (row 0 at the bottom, column 0 at the left, a letter a colour, "." empty).
    /// </summary>
    public static string show()
    {
        StringBuilder screen = new StringBuilder();
        // One active object can add several lines here: a dialog or popup line, then text, image
        // and input lines.
        foreach (GameObject gameObject in Engine.sceneObjects().Where(o => o.activeInHierarchy))
        {
            // Cells are left out of the object listing because the board grid below draws them.
            if (gameObject.GetComponent<GameCell>() != null)
            {
                continue;
            }
            // Anything deriving from BaseDialog counts as a dialog, and so does any component
            // whose type name merely ends in "Dialog".
            Component dialog = gameObject.components.FirstOrDefault(c => c is BaseDialog || c.GetType().Name.EndsWith("Dialog"));
            if (dialog != null)
            {
                screen.AppendLine("dialog: " + dialog.GetType().Name);
            }
            else if (gameObject.name.EndsWith("(Clone)") && gameObject.components.Count() == 1 && ((RectTransform)gameObject.transform).parent?.gameObject.name == "FightWindow")
            {
                // This branch covers an instantiated copy with exactly one component that sits
                // directly under FightWindow. "Amazing(Clone)" prints "popup: Amazing".
                screen.AppendLine("popup: " + gameObject.name.Replace("(Clone)", ""));
            }
            Text text = gameObject.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "")
            {
                // Rich-text tags are stripped, so "<b>12</b>" prints "12".
                screen.AppendLine("text " + path(gameObject) + ": " + Regex.Replace(text.text, "<[^>]+>", ""));
            }
            Image image = gameObject.GetComponent<Image>();
            if (image != null && image.enabled && image.sprite != null)
            {
                screen.AppendLine("image " + path(gameObject) + ": " + image.sprite.name);
            }
            InputField input = gameObject.GetComponent<InputField>();
            if (input != null)
            {
                // Input fields are listed even when empty, unlike texts, which are skipped when
                // blank.
                screen.AppendLine("input " + path(gameObject) + ": " + input.text);
            }
        }
        // The grid is drawn only while a GamePanelController is active, so nothing is drawn before
        // the fight window is shown.
        GamePanelController panel = Engine.sceneObjects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GamePanelController>()).FirstOrDefault(p => p != null);
        if (panel != null)
        {
            // A fixed 10 by 10 grid indexed [row, column], so x and y must lie in 0..9. Unset
            // squares stay '\0' and print as '.'.
            char[,] board = new char[10, 10];
            foreach (GameCell cell in cells())
            {
                GameCellData data = cell.GetGameCellData();
                board[data.y, data.x] = _colours[data.resourceIndex];
            }
            screen.AppendLine("board:");
            // Rows print from 9 down to 0, so row 0 is the last line. A cell at x=2, y=0 with
            // resourceIndex 0 prints "0 ..B.......".
            for (int row = 9; row >= 0; row--)
            {
                screen.Append(row + " ");
                for (int column = 0; column < 10; column++)
                {
                    screen.Append(board[row, column] == '\0' ? '.' : board[row, column]);
                }
                screen.AppendLine();
            }
            // The two leading spaces line the column digits up under the "N " row prefix.
            screen.AppendLine("  0123456789");
        }
        return screen.ToString();
    }
}

// The dialog (DialogContainer) and the consent screen: children of the camera, inactive until the
// game shows them; their buttons and the parts the dialog finds by path.
using UnityEngine;

public static partial class Scene
{
    static void Dialogs(Transform camera)
    {
        // The dialog and the consent screen are both built under the camera and both left
        // inactive.
        Transform dialog = Path(camera, "dialog");
        Main(dialog, typeof(DialogContainer));
        named["dialog"] = dialog;
        // Children added below stay under this inactive object, so until the game shows the dialog
        // Host.Tap answers that its buttons are inactive, and Host.Buttons lists none of them.
        dialog.gameObject.SetActive(false);
        // The OK and cancel buttons send their messages to the dialog object itself.
        Button(dialog, "okButton", dialog, "ok", typeof(tk2dSprite));
        Path(dialog, "okButton/okText", typeof(tk2dTextMesh));
        Button(dialog, "cancelButton", dialog, "cancel", typeof(tk2dSprite));
        Path(dialog, "cancelButton/cancelText", typeof(tk2dTextMesh));
        Path(dialog, "titleText/line", typeof(tk2dSprite));
        named["DialogContainer.top"] = dialog.FindChild("titleText");   // the title's part: a dialog with no title hides it
        extras["DialogContainer.coinIco"] = new[] { typeof(tk2dSprite) };
        extras["DialogContainer.noteImg"] = new[] { typeof(tk2dSprite) };
        extras["DialogContainer.appendix"] = new[] { typeof(ColorBlick) };
        extras["DialogContainer.fbOkButton"] = new[] { typeof(tk2dSprite) };
        extras["DialogContainer.buybutton"] = new[] { typeof(tk2dButton), typeof(tk2dSlicedSprite) };
        Path(dialog, "fbOkButton/text", typeof(tk2dTextMesh));
        // Each loop creates an empty child under its parent's path, for example
        // "obstacleImg/ShapeBig".
        foreach (string part in new[] { "ShapeBig", "ShapeSmall" })
        {
            Path(dialog, "obstacleImg/" + part);
        }
        foreach (string part in new[] { "popis", "left", "right" })
        {
            Path(dialog, "sensitivityImg/" + part);
        }
        foreach (string part in new[] { "left", "right", "top", "down" })
        {
            Path(dialog, "pixelwallImg/" + part);
        }
        Path(dialog, "pixelwallImg/WallSprite", typeof(tk2dSprite));
        foreach (string part in new[] { "R0", "R1", "R3", "R4", "01", "02", "03", "04" })
        {
            Path(dialog, "shapeRanks/" + part, typeof(tk2dTextMesh));
        }

        Transform consent = Path(camera, "consent");
        Main(consent, typeof(ConsentMenu));
        consent.gameObject.SetActive(false);
        // Every consent button targets the consent object, and the button's own text mesh gets a
        // fixed English text.
        Button(consent, "checkButton", consent, "checkClicked", typeof(tk2dSprite));
        Path(consent, "checkButton/checker", typeof(tk2dSprite));
        Path(consent, "checkButton/checkText", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "I ACCEPT THE TERMS OF SERVICE AND THE PRIVACY POLICY";
        // Button returns the button's transform, so its own text mesh is set in the same
        // statement.
        Button(consent, "tosButton", consent, "showTOS", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "TERMS OF SERVICE";
        Button(consent, "ppButton", consent, "showPP", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "PRIVACY POLICY";
        Button(consent, "okButton", consent, "accept", typeof(tk2dSprite));
        Path(consent, "okButton/okText", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "OK";
        Button(consent, "noButton", consent, "cancel", typeof(tk2dSprite));
        Path(consent, "noButton/cancelText", typeof(tk2dTextMesh)).GetComponent<tk2dTextMesh>().text = "NO";
    }

    // A button at path under root that sends message to target when tapped, as set in the inspector.
    static Transform Button(Transform root, string path, Transform target, string message, params System.Type[] components)
    {
        // Path makes the object with the given components; if one of them is already a tk2dButton
        // it is reused, otherwise one is added.
        Transform t = Path(root, path, components);
        tk2dButton b = t.GetComponent<tk2dButton>() ?? t.gameObject.AddComponent<tk2dButton>();
        // A target and a non-empty message are what Host.Buttons requires before it lists a button
        // as tappable.
        b.targetObject = target.gameObject;
        b.messageName = message;
        return t;
    }
}

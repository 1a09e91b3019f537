// The missions' part of the scene: the three mission panels (MissionInMenusHolder.missions, the
// holders of MissionManager) are buttons that show the mission's hint, each with its skip button; the
// tutorial missions' hint beside the first panel skips them all; the panel's own tab and close button.
// The panels slide in from the left and stay (they are hidden by the code, not by their slide); the
// whole panel waits hidden until a menu shows it.
using UnityEngine;

public static partial class Scene
{
    static void Missions(Transform camera)
    {
        Transform holder = camera.FindChild("missions/holder");
        holder.gameObject.SetActive(false);   // hidden until the menus show it (MissionInMenusHolder.dislpay)
        for (int i = 0; i < 3; i++)
        {
            Transform panel = Button(holder, "missions" + i, stats.transform, "mission" + (i + 1) + "Click");
            Slide(panel.GetComponent<TransformXMove>());
            named["missionSkipButtons" + i] = Button(panel, "skip", stats.transform, "skipMission" + (i + 1), typeof(tk2dSprite));
        }
        Transform hint = Button(holder, "missionHint", stats.transform, "skipAllTutorialMissionDialog", typeof(tk2dSprite), typeof(TransformXMove));
        Slide(hint.GetComponent<TransformXMove>());
        Button(holder, "textTransform", holder, "Click");
        named["closeButton"] = Button(holder, "closeButton", holder, "Click", typeof(TransformXMove), typeof(tk2dSprite));
    }

    static void Slide(TransformXMove panel)
    {
        panel.baseXpos = -800;
        panel.targetXpos = -130;
        panel.offXpos = -120;
        panel.allowDeactive = false;
    }
}

// The start's MainScene scene (the main menu) and its prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Registered as the builder for the MainScene scene. It puts everything except the stage
        /// box and CallServer under one root Canvas object, and hangs the MainScene component on a
        /// child so that its sounds sit under it.
        /// </summary>
        static void BuildMainScene()
        {
            var canvas = Obj("Canvas").transform;
            var menu = Obj("MainScene", canvas).AddComponent<MainScene>();
            // The component's win field points back at the component itself.
            menu.win = menu;
            menu.music = Sound("music", menu.transform);
            menu.moveMusic = Sound("moveMusic", menu.transform);
            menu.qxMusic = Sound("qxMusic", menu.transform);

            // The three mode entries: match, tutorial, feedback.
            var modes = Obj("modes", canvas, new Vector3(300, 0, 0)).transform;
            // All three buttons start at x 0 inside the modes row, which sits at x 300. The next
            // line stacks them downward 120 apart: match at y 120, tutorial at 0 and feedback at
            // -120.
            var entries = new[] { Button("match", modes, 0), Button("tutorial", modes, 0), Button("feedback", modes, 0) };
            for (int i = 0; i < entries.Length; i++) entries[i].transform.localPosition = new Vector3(0, 120 - 120 * i, 0);

            // mask1 gets the same array object as entries, so it and the loop below refer to the
            // same three buttons.
            menu.mask1 = Obj("mask1", canvas).AddComponent<BtnChangeTool>();
            menu.mask1.btns = entries;

            // txms and pcms both get the same three button objects in their playChooses lists.
            // txms shares the mask1 tool, while pcms uses the modes row itself as its mask.
            menu.txms = Obj("txms", canvas).AddComponent<TouXiangMainScene>();
            menu.txms.mask = Obj("mask", menu.txms.transform, new Vector3(-300, 200, 0)).transform;
            menu.txms.mask1 = menu.mask1;
            menu.pcms = Obj("pcms", canvas).AddComponent<PlayChooseMainScene>();
            menu.pcms.mask = modes;
            foreach (var entry in entries)
            {
                menu.txms.playChooses.Add(entry.gameObject);
                menu.pcms.playChooses.Add(entry.gameObject);
            }

            // Each dialog gets one button per name after the picture. Two names give buttons at x
            // -100 and 100, while the single update button lands at -100.
            menu.quiteGameBg = Dialog("quiteGameBg", canvas, "cancel", "quit");
            menu.quiteMatchBg = Dialog("quiteMatchBg", canvas, "keepWaiting", "cancelMatch");
            menu.UpdateVersionBg = Dialog("UpdateVersionBg", canvas, "update");
            // These four pictures are built inactive and carry a sprite named after what they
            // show.
            menu.MatchingBg = Image("MatchingBg", canvas, "matching", active: false).gameObject;
            menu.Xinshouyindao = Image("Xinshouyindao", canvas, "tutorial", active: false).gameObject;
            menu.Yijinafankui = Image("Yijinafankui", canvas, "feedback", active: false).gameObject;
            menu.FankuiTanchaung = Image("FankuiTanchaung", canvas, "notice", active: false).gameObject;

            // The stage the preview model stands on.
            Box(Obj("stage", at: new Vector3(-3, -1.1f, -1.3f)), Vector3.zero, new Vector3(4, 1, 1));
            // Created at the root, outside the Canvas.
            Obj("CallServer").AddComponent<CallServer>();
        }

        /// <summary>A hidden dialog: its picture, its buttons in a row and the frame that marks the chosen one.</summary>
        static BtnChangeTool Dialog(string name, Transform parent, params string[] buttons)
        {
            // The background is inactive, so the buttons and the kuang frame made as its children
            // stay hidden with it. The frame itself is left active.
            var bg = Image(name, parent, name, active: false);
            var tool = bg.gameObject.AddComponent<BtnChangeTool>();
            tool.btns = new Button[buttons.Length];
            // Button i sits at x 200*i - 100, so i 0 and 1 give -100 and 100.
            for (int i = 0; i < buttons.Length; i++) tool.btns[i] = Button(buttons[i], bg.transform, 200 * i - 100);
            tool.kuang = Image("kuang", bg.transform, "kuang").gameObject;
            return tool;
        }

        /// <summary>
        /// Each factory builds a fresh object on every call under its resource path.
        /// </summary>
        static void RegisterMainScenePrefabs()
        {
            Engine.RegisterPrefab("mainScript/mainScript", () =>
            {
                var go = Obj("mainScript");
                go.AddComponent<MainScript>();
                return go;
            });
            Engine.RegisterPrefab("UI/Tool/touXiangTool", () =>
            {
                var go = Obj("touXiangTool");
                // The Image goes on the same object as the TouXiangTool and is wired into its
                // touXiang field.
                go.AddComponent<TouXiangTool>().touXiang = go.AddComponent<Image>();
                return go;
            });
        }
    }
}

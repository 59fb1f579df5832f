// The start's Shoot scene (the online duel) and its prefabs: the maps, the obstacles and the heroes' shells.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void BuildShoot()
        {
            // moveCamera pans and follows the shells; the camera under it shakes, so the two compose.
            var moveCamera = Obj("moveCamera", at: new Vector3(4, -4, -59)).AddComponent<MoveGameObject>();
            var camera = Obj("MainCamera", moveCamera.transform, tag: "MainCamera");
            camera.AddComponent<Camera>();
            // Turned 270° about z, so that a shell leaves along the aim angle.
            Obj("paowuxian", tag: "paowuxian").transform.localRotation = Quaternion.Euler(0, 0, 270);
            var parent = Obj("parent").transform;

            var canvas = Obj("Canvas").transform;
            var shoot = Obj("ShootScene", canvas).AddComponent<ShootScene>();
            shoot.win = shoot;
            shoot.parent = parent;
            shoot.moveCamera = moveCamera;
            shoot.MainCamera = camera;

            shoot.touXiangs = new[] { Image("touXiang1p", canvas), Image("touXiang2p", canvas) };
            shoot.hps = new[] { Image("hp1p", canvas, "hp"), Image("hp2p", canvas, "hp") };
            shoot.windBg = Image("windBg", canvas, "windBg");
            shoot.windNum = Image("windNum", shoot.windBg.transform);
            shoot.windNumrray = Sprites("windNum", 3);
            shoot.windSprite = Image("windSprite", shoot.windBg.transform);
            shoot.windSpriteArray = Sprites("wind", 4);
            shoot.sign = Obj("sign", canvas);
            shoot.plan = Obj("plan", canvas).AddComponent<Slider>();

            // The turn's countdown: two digits from 10 up, one centred digit below.
            shoot.decadeImage = Image("decadeImage", canvas);
            shoot.unitImage = Image("unitImage", canvas);
            shoot.centerImage = Image("centerImage", canvas);
            shoot.numberArray = Sprites("number", 10);

            shoot.powerImage = Image("powerImage", canvas, "power");
            shoot.powerSplit = Image("powerSplit", shoot.powerImage.transform, "powerSplit", active: false);
            shoot.powerValue = Text("powerValue", canvas);
            shoot.angleValue = Text("angleValue", canvas);
            shoot.harmShowText = Text("harmShowText", canvas, active: false);
            shoot.harmShowText1 = Text("harmShowText1", canvas, active: false);
            shoot.text = Text("text", canvas);

            shoot.zhuSound = Sound("zhuSound", shoot.transform);
            shoot.sunSound = Sound("sunSound", shoot.transform);
            shoot.shaSound = Sound("shaSound", shoot.transform);
            shoot.shengli = Sound("shengli", shoot.transform);
            shoot.shibai = Sound("shibai", shoot.transform);

            // The quit dialog: go on, or escape (a loss).
            var quit = Image("quiteGameBg", canvas, "quiteGameBg", active: false);
            shoot.quiteGameBg = quit.gameObject.AddComponent<BtnChangeTool>();
            shoot.quiteGameBg.btns = new[] { Button("continue", quit.transform, -100), Button("escape", quit.transform, 100) };
            shoot.quiteGameBg.kuang = Image("kuang", quit.transform, "kuang").gameObject;

            // The result page: the win picture, with the lose picture over it on a loss.
            var page = Image("wolp", canvas, "win", active: false);
            shoot.wolp = page.gameObject.AddComponent<WinOrLosePage>();
            shoot.wolp.loseBg = Image("loseBg", page.transform, "lose", active: false).gameObject;
            shoot.wolp.moveCamera = moveCamera;
        }

        static void RegisterShootPrefabs()
        {
            // The maps of diTu.json: a breakable floor across the field, under both spawn ranges (y -2), over a catch
            // box below the death line (y -20).
            for (int id = 1; id <= 8; id++)
            {
                string name = "Scene_" + id;
                Engine.RegisterPrefab("Scene/" + name, () =>
                {
                    var map = Obj(name);
                    Floor(map.transform, -8, 58, -3);
                    CatchBox(map.transform, -22);
                    return map;
                });
            }
            // The obstacles of zhangAi.json (maps 5-8): a solid box tagged Ground, standing on its position.
            for (int id = 5; id <= 8; id++)
            {
                string name = "Obstacle_" + id;
                Engine.RegisterPrefab("Barrier/" + name, () =>
                {
                    var obstacle = Obj(name, tag: "Ground");
                    Box(obstacle, new Vector3(0, 0.5f, 0), Vector3.one);
                    return obstacle;
                });
            }
            foreach (var name in new[] { "bianpao", "huanggua", "luobo", "qiezi", "chazi1", "chazi2" })
                Engine.RegisterPrefab("Shell/Player/" + name, () =>
                {
                    var shell = Obj(name, tag: "zidan");
                    shell.AddComponent<ShellMove>().Gravity = -30;
                    shell.AddComponent<Rigidbody>();
                    var capsule = shell.AddComponent<CapsuleCollider>();
                    capsule.size = new Vector3(0.4f, 0.4f, 0.4f);
                    capsule.isTrigger = true;
                    return shell;
                });
        }
    }
}

// The start's Shoot11 scene (the duel against the computer) and its prefabs.
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        static void BuildShoot11()
        {
            // First, since the others read ObjectInfo._instance in their Start.
            var info = Obj("ObjectInfo").AddComponent<ObjectInfo>();
            Obj("GameController").AddComponent<GameController>();
            var camera = Obj("Main Camera", at: new Vector3(0, -1.43f, -20), tag: "MainCamera");
            camera.AddComponent<Camera>();
            var follow = camera.AddComponent<CameraController>();
            follow.cameraMinPosX = -18;
            follow.cameraMaxPosX = 21;
            follow.cameraMinPosY = -1.43f;
            info.mainCamera = camera;
            Obj("RailwayLineShow").AddComponent<RailwayLineShow>().Gravity = -30;
            Obj("EnemyAIController").AddComponent<EnemyAIController>();
            // Turned 270° about z, so that a shell's launch direction is its aim angle.
            Obj("paowuxian", tag: "paowuxian").transform.rotation = Quaternion.Euler(0, 0, 270);

            // The fighters, hidden until GameController picks them: index 0, 1, 2 is sunwukong, zhubajie, shaseng.
            var fighters = new[] { "sunwukong", "zhubajie", "shaseng" };
            info.player = new GameObject[3];
            info.enemyPlayer = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                info.player[i] = Shoot11Fighter(fighters[i], false);
                info.enemyPlayer[i] = Shoot11Fighter(fighters[i], true);
            }

            // The maps; index 0 is never chosen.
            info.sceneArray = new GameObject[9];
            info.sceneArray[0] = Obj("scene0", active: false);
            for (int i = 1; i <= 8; i++)
            {
                var scene = Obj("scene" + i).transform;
                Floor(scene, -40, 45, -5.7f);
                if (i == 2 || i == 7)
                {
                    // The raised spawns: the right one at y 0, the left one at y -2.
                    Floor(scene, 10, 25, 0);
                    Floor(scene, -33, -22, -2);
                }
                CatchBox(scene, -20);
                scene.gameObject.SetActive(false);
                info.sceneArray[i] = scene.gameObject;
            }
            // Map 1's fire wheel and two chimneys, which the computer's search steers round.
            var map1 = info.sceneArray[1].transform;
            info.ObstacleArray = new[]
            {
                Shoot11Obstacle("fenghuolun", map1, new Vector3(3, 4, -1.9f), new Vector3(3, 3, 1)),
                Shoot11Obstacle("yancong1", map1, new Vector3(-6, -4.5f, -1.9f), new Vector3(1.6f, 2.4f, 1)),
                Shoot11Obstacle("yancong2", map1, new Vector3(12, -4.5f, -1.9f), new Vector3(1.6f, 2.4f, 1)),
            };

            // Prefab references, as the inspector holds them.
            info.sunBaozha = (GameObject)Resources.Load("Effect/Prefab/sunwukong_baozha");
            info.zhuBaozha = (GameObject)Resources.Load("Effect/Prefab/zhubajie_baozha");
            info.shaBaozha = (GameObject)Resources.Load("Effect/Prefab/shaseng_huangguabaozha");
            info.bainpao = (GameObject)Resources.Load("Shell/Player/bianpao1");
            info.chazi = new[] { (GameObject)Resources.Load("Shell/Player/chazi11"), (GameObject)Resources.Load("Shell/Player/chazi22") };

            var audio = Obj("audio").transform;
            info.playerAudio = Sound("playerAudio", audio);
            info.enemyAudio = Sound("enemyAudio", audio);
            info.bgAudio = Sound("bgAudio", audio);
            info.musicAudio = Sound("musicAudio", audio);
            info.soundEffectAuido = Sound("soundEffectAuido", audio);
            info.timeAudio = Sound("timeAudio", audio);
            info.sun = Sound("sun", audio);
            info.zhu = Sound("zhu", audio);
            info.sha = Sound("sha", audio);
            info.sunSound = Sound("sunSound", audio);
            info.zhuSound = Sound("zhuSound", audio);
            info.shaSound = Sound("shaSound", audio);

            var canvas = Obj("Canvas").transform;
            // The turn's countdown digits.
            info.numberArray = Sprites("number", 10);
            var time = Obj("time", canvas, new Vector3(640, 680, 0)).transform;
            info.decadeImage = Image("decadeImage", time, "number2");
            info.unitImage = Image("unitImage", time, "number0");
            info.centerImage = Image("centerImage", time, "number0");
            info.centerImage.enabled = false;
            info.plan = Obj("plan", time).AddComponent<Slider>();
            info.plan.value = 1;

            // The hp bars and the portraits over them: left, then right.
            info.headSpriteArray = new[] { Sprite("sunwukongHead"), Sprite("zhubajieHead"), Sprite("shasengHead") };
            info.headImage = new Image[3];
            info.rightHeadImage = new Image[3];
            var left = Obj("left", canvas, new Vector3(200, 680, 0)).transform;
            var right = Obj("right", canvas, new Vector3(1080, 680, 0)).transform;
            info.leftHpImage = Image("leftHpImage", left, "hp");
            info.rightHpImage = Image("rightHpImage", right, "hp");
            for (int i = 0; i < 3; i++)
            {
                info.headImage[i] = Image("headImage" + i, left);
                info.headImage[i].sprite = info.headSpriteArray[i];
                info.rightHeadImage[i] = Image("rightHeadImage" + i, right);
                info.rightHeadImage[i].sprite = info.headSpriteArray[i];
            }

            // The aim panel over the shooter: power in percent and angle, and the power bar with its split mark.
            info.valueBg = Image("valueBg", canvas, "valueBg");
            info.valueBg.transform.localScale = Vector3.zero;
            info.powerValue = Text("powerValue", info.valueBg.transform);
            info.angleValue = Text("angleValue", info.valueBg.transform);
            info.powerImage = Image("powerImage", canvas, "powerBar");
            info.powerImage.transform.localPosition = new Vector3(640, 40, 0);
            info.powerSplit = Image("powerSplit", info.powerImage.transform, "powerSplit");
            info.arrows = Image("arrows", canvas, "arrows");
            info.harmShowText = Text("harmShowText", canvas);
            info.harmShowText.transform.localScale = Vector3.zero;

            // The wind: the vane, its number, the blowing picture and the seven arrows of WindsLevel.
            info.sign = Image("sign", canvas, "sign").gameObject;
            info.windBg = Image("windBg", canvas, "windBg");
            info.windNumrray = Sprites("windNum", 11);
            info.windNum = Image("windNum", info.windBg.transform);
            info.windNum.sprite = info.windNumrray[0];
            info.windSpriteArray = new[] { Sprite("windLeft"), Sprite("windRight") };
            info.windSprite = Image("windSprite", canvas);
            info.windSprite.sprite = info.windSpriteArray[0];
            var winds = Obj("winds", canvas, new Vector3(640, 600, 0)).AddComponent<WindsLevel>();
            winds.feng_you0 = Image("feng_you0", winds.transform, "feng_you0", active: false).gameObject;
            winds.feng_you1 = Image("feng_you1", winds.transform, "feng_you1", active: false).gameObject;
            winds.feng_you2 = Image("feng_you2", winds.transform, "feng_you2", active: false).gameObject;
            winds.feng_you3 = Image("feng_you3", winds.transform, "feng_you3", active: false).gameObject;
            winds.feng_zuo1 = Image("feng_zuo1", winds.transform, "feng_zuo1", active: false).gameObject;
            winds.feng_zuo2 = Image("feng_zuo2", winds.transform, "feng_zuo2", active: false).gameObject;
            winds.feng_zuo3 = Image("feng_zuo3", winds.transform, "feng_zuo3", active: false).gameObject;

            // The quit dialog (give up, go on) and the result screen, hidden at scale 0 as the code checks.
            var quit = Image("quiteGameBg", canvas, "quiteGameBg");
            quit.transform.localScale = Vector3.zero;
            info.quiteGameBg = quit.gameObject;
            info.quiteArray = new[] { Button("giveUp", quit.transform, -100), Button("goOn", quit.transform, 100) };
            var rest = Image("restGameBg", canvas);
            rest.transform.localScale = Vector3.zero;
            info.restGameBg = rest.gameObject;
            info.restartButton = Button("restartButton", rest.transform, 0);
            info.stateArray = new[] { Sprite("lose"), Sprite("win") };
        }

        /// <summary>
        /// A fighter of Shoot11: the hero body with trigger children for head, trunk and foot (tagged Head, Hrunk and
        /// Foot, EnemyHead, EnemyHrunk and EnemyFoot for the computer's) and its controller; hidden until chosen.
        /// </summary>
        static GameObject Shoot11Fighter(string name, bool enemy)
        {
            var hero = HeroBody(name, enemy ? "Enemy" : "Play");
            var t = hero.transform;
            var prefix = enemy ? "Enemy" : "";
            // The head is the upper half of the body, the trunk and the foot share the lower half.
            Box(Obj("head", t, new Vector3(0, 1.5f, 0), prefix + "Head"), Vector3.zero, new Vector3(1, 1, 1), true);
            Box(Obj("trunk", t, new Vector3(0, 0.725f, 0), prefix + "Hrunk"), Vector3.zero, new Vector3(1, 0.55f, 1), true);
            Box(Obj("foot", t, new Vector3(0, 0.225f, 0), prefix + "Foot"), Vector3.zero, new Vector3(1, 0.45f, 1), true);
            if (enemy)
            {
                var c = hero.AddComponent<EnemyController>();
                c.line = t.GetChild(0).gameObject;
                c.shootPos = t.GetChild(2).gameObject;
                c.spark = t.GetChild(3).gameObject;
                c.attackEffects = t.GetChild(4).gameObject;
            }
            else
            {
                var c = hero.AddComponent<PlayerController>();
                c.line = t.GetChild(0).gameObject;
                c.shootPos = t.GetChild(2).gameObject;
                c.spark = t.GetChild(3).gameObject;
                c.attackEffects = t.GetChild(4).gameObject;
            }
            hero.SetActive(false);
            return hero;
        }

        /// <summary>A fixed obstacle: a solid box tagged Ground that shells do not break.</summary>
        static GameObject Shoot11Obstacle(string name, Transform parent, Vector3 at, Vector3 size)
        {
            var go = Obj(name, parent, at, "Ground");
            Box(go, Vector3.zero, size);
            return go;
        }

        static void RegisterShoot11Prefabs()
        {
            foreach (var name in new[] { "bianpao1", "chazi11", "chazi22", "huanggua1", "luobo1", "qiezi1" })
                Engine.RegisterPrefab("Shell/Player/" + name, () => Shoot11Shell(name).AddComponent<PlayerShellMove>().gameObject);
            foreach (var name in new[] { "bianpao", "chazi1", "chazi2", "huanggua1", "luobo1", "qiezi1" })
                Engine.RegisterPrefab("Shell/enemy/" + name, () => Shoot11Shell(name).AddComponent<EnemyShellMove>().gameObject);
            for (int i = 1; i <= 4; i++)
            {
                var name = "Barrier" + i;
                Engine.RegisterPrefab("Barrier/" + name, () => Shoot11Obstacle(name, null, Vector3.zero, new Vector3(1.5f, 1.5f, 1)));
            }
        }

        /// <summary>A shell of Shoot11: a rigidbody and a small untagged trigger, which breaks the floor it lands on.</summary>
        static GameObject Shoot11Shell(string name)
        {
            var shell = Obj(name);
            shell.AddComponent<Rigidbody>();
            Box(shell, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), true);
            return shell;
        }
    }
}

// The start's prefabs that several scenes share: the hero models and the explosion effects.
using UnityEngine;
using static Host.Build;

namespace Host
{
    public static partial class Scenes
    {
        public static readonly string[] Heroes = { "Sunwukong", "Zhubajie", "Shaseng" };
        public static readonly string[] Effects = { "sunwukong_baozha", "zhubajie_baozha", "shaseng_huangguabaozha", "shaseng_luobobaozha", "shaseng_qiezibaozha", "siwang" };

        /// <summary>
        /// The hero's clips as its animation events would send them: the attack shows the eye effect, the spark, then
        /// throws the shell; the death sends DeathShow.
        /// </summary>
        public static void HeroClips(Animator animator)
        {
            animator.SetClip("isAttack", 1f, (0.1f, "AttackEffectsShow"), (0.3f, "SparkShow"), (0.5f, "ShellManager"));
            animator.SetClip("isAttacked1", 0.5f);
            animator.SetClip("isdead", 0f, (0.5f, "DeathShow"));
            animator.SetClip("isWin", 1f);
            animator.SetClip("isWinStand", 0f);
        }

        /// <summary>
        /// A hero body: a solid collider from its feet (its position) two units up, a rigidbody so that it stands on
        /// the floor, the aim line and arrows, the spark and the eye effect, and shootPos above its head, outside its
        /// own collider.
        /// </summary>
        public static GameObject HeroBody(string name, string tag = null)
        {
            var hero = Obj(name, tag: tag);
            hero.AddComponent<Animator>();
            HeroClips(hero.GetComponent<Animator>());
            Box(hero, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
            hero.AddComponent<Rigidbody>();
            Obj("line", hero.transform, new Vector3(0, 1, 0), active: false);
            Obj("Arrows", hero.transform, new Vector3(0, 2.5f, 0), active: false);
            Obj("shootPos", hero.transform, new Vector3(0, 3.2f, 0));
            Obj("spark", hero.transform, new Vector3(0, 2, 0), active: false);
            Obj("attackEffects", hero.transform, new Vector3(0, 1.6f, 0), active: false).AddComponent<ParticleSystem>();
            return hero;
        }

        static void RegisterShared()
        {
            foreach (var name in Heroes)
                Engine.RegisterPrefab("Model/" + name, () =>
                {
                    var hero = HeroBody(name);
                    var pc = hero.AddComponent<PlayersController>();
                    pc.line = hero.transform.GetChild(0).gameObject;
                    pc.Arrows = hero.transform.GetChild(1).gameObject;
                    pc.shootPos = hero.transform.GetChild(2).gameObject;
                    pc.spark = hero.transform.GetChild(3).gameObject;
                    pc.attackEffects = hero.transform.GetChild(4).gameObject;
                    pc.InjuredMusics = new AudioSource[0];
                    return hero;
                });
            foreach (var name in Effects)
                Engine.RegisterPrefab("Effect/Prefab/" + name, () =>
                {
                    var effect = Obj(name);
                    Obj("particles", effect.transform).AddComponent<ParticleSystem>();
                    effect.AddComponent<DestroyObject>();
                    return effect;
                });
        }
    }
}

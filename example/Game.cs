// The example's command entry, used by Program and by the tests: one command line in, one state line out.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Holds no state of its own and works on the static Engine and GameContex state, so Start must
    /// come first: Run and State rely on the scenes and objects it sets up.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Passed to Engine.Reset, which seeds the engine's System.Random from it, so every Start
        /// replays the same random sequence.
        /// </summary>
        public const int Seed = 7;

        /// <summary>Resets the engine stand-in, registers the scenes and prefabs and starts in the Home scene.</summary>
        public static string Start()
        {
            // Reset clears the scene and resource tables, so Register must follow it. LoadScene
            // only sends Awake, and the single Step then sends Start to Home's behaviours before
            // the first state line is built.
            Engine.Reset(Seed);
            Scenes.Register();
            Engine.LoadScene(Scenes.Home);
            Engine.Step();
            return State();
        }

        /// <summary>
        /// Returns null for a blank line or one starting with '#', and Program skips those; every
        /// other line, failed or not, gives the state line.
        /// </summary>
        public static string Run(string line)
        {
            var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return null;
            // Reads the optional repeat count after the argument, which defaults to 1. A count of
            // 3 holds a key or button for three frames, 0 or a negative count steps none, and a
            // non-number throws inside the try.
            int Count(int index) => parts.Length > index ? int.Parse(parts[index], CultureInfo.InvariantCulture) : 1;
            try
            {
                switch (parts[0])
                {
                    case "key":
                        var key = Enum.Parse<KeyCode>(parts[1]);
                        Engine.Press(key);
                        Wait(Count(2));
                        Engine.Release(key);
                        break;
                    case "btn":
                        var button = Live(parts[1]).GetComponent<ETCButton>();
                        // onDown fires once, each counted frame gets onPressed followed by a Step,
                        // and then onUp fires with no frame run after it.
                        button.onDown.Invoke();
                        for (int i = Count(2); i > 0; i--)
                        {
                            button.onPressed.Invoke();
                            Engine.Step();
                        }
                        button.onUp.Invoke();
                        break;
                    case "click":
                        var target = Live(parts[1]);
                        foreach (var component in target.GetComponents<MonoBehaviour>())
                        {
                            // Calls the method on every MonoBehaviour that has a public method of
                            // that name, passing null for each parameter, which reflection turns
                            // into the default for value types. Components without the method are
                            // skipped.
                            var method = component.GetType().GetMethod(parts[2]);
                            method?.Invoke(component, new object[method.GetParameters().Length]);
                        }
                        Engine.Step();
                        break;
                    // Searches all scene objects, inactive ones included, because Live would miss
                    // the very objects being shown; the first match by name wins.
                    case "show":
                        (Engine.SceneObjects().FirstOrDefault(g => g.name == parts[1]) ?? throw new ArgumentException("no object " + parts[1])).SetActive(true);
                        Engine.Step();
                        break;
                    case "wait":
                        Wait(Count(1));
                        break;
                    default:
                        throw new ArgumentException("unknown command: " + line);
                }
            }
            catch (Exception e)
            {
                // Exceptions from method.Invoke arrive wrapped, so the inner message is logged
                // when there is one. Nothing the command did before the failure is undone.
                Engine.Log("error " + (e.InnerException ?? e).Message);
            }
            return State();
        }

        static void Wait(int frames)
        {
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        static GameObject Live(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

        /// <summary>Frame, scene, GameContex, labels, the player, active popups, live enemies, items and win effects.</summary>
        public static string State()
        {
            // Everything below counts only active objects that are not prefabs, so hidden popups,
            // inactive levels and prefabs never appear.
            var live = Engine.Live().ToList();
            var labels = live.Select(g => g.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.gameObject.name + "=" + l.text);
            var player = live.FirstOrDefault(g => g.GetComponent<PlayerController>() != null);
            var popups = live.Where(g => g.name.StartsWith("popup")).Select(g => g.name);
            int enemies = live.Count(g => g.GetComponent<EnemyController>() != null || g.GetComponent<EnemyHoaController>() != null);
            int items = live.Count(g => g.GetComponent<Item_Nam_Controller>() != null || g.GetComponent<Item_Hoa_Controller>() != null || g.GetComponent<Item_Sao_Controller>() != null);
            var effect = UnityEngine.Object.FindObjectOfType<MainScene>()?.effectWinObj;
            // Counts the scene's effectWinObj if it is active, plus active copies named with
            // '(Clone)'. With no MainScene, as in Home or Ready, effects is 0.
            int effects = effect == null ? 0 : live.Count(g => g == effect || g.name == effect.name + "(Clone)");
            return string.Format(CultureInfo.InvariantCulture,
                "#{0} {1} lives={2} level={3} next={4} score={5} coins={6} super={7} shooting={8} shield={9} | {10} | player={11} | popups={12} | enemies={13} items={14} effects={15}",
                Engine.Frame, Engine.Scene, GameContex.numLifes, GameContex.curLevel, GameContex.nextLevel, GameContex.numScore, GameContex.numCoin,
                GameContex.isSupperMario, GameContex.isShooting, GameContex.isShield, string.Join(" ", labels),
                player == null ? "none" : player.transform.position + " " + player.GetComponent<tk2dSpriteAnimator>().CurrentClip,
                string.Join(",", popups), enemies, items, effects);
        }
    }
}

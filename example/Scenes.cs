// The scenes and prefabs that Unity's editor would hold, built in code: Home, Ready and Main with its
// eleven levels. No art: sprites and clips are names only. Scene names, tags and the Resources path are
// the code's own encoded literals, decoded at run time by the game's EncryptManager.
using System;
using System.Linq;
using Prime31;
using PriraDor;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Register must follow Engine.Reset and come before any scene load, because it registers the
    /// three scenes and fills the static prefab fields that BuildMain and Level take references
    /// from.
    /// </summary>
    public static class Scenes
    {
        public const int GroundLayer = 8, BrickLayer = 9, PipeLayer = 10, EnemyLayer = 11, HeadLayer = 14;
        /// <summary>
        /// Solid is 256 + 512 + 1024 = 1792 (ground, bricks and pipes), and Walls is 512 + 1024 =
        /// 1536 (bricks and pipes). HeadLayer is in neither.
        /// </summary>
        public const int Solid = 1 << GroundLayer | 1 << BrickLayer | 1 << PipeLayer, Walls = 1 << BrickLayer | 1 << PipeLayer;

        public static string Home => D("EAleEA==");
        public static string Ready => D("CgNSERo=");
        public static string Main => D("FQdaGw==");

        /// <summary>
        /// Prefabs made once in Register; scenes and levels store only these references, and copies
        /// come only from Instantiate.
        /// </summary>
        static GameObject fireball, mushroom, flower, star, textCoinAdd, spriteCoinAdd, bulletEnemy4, effectAnItem, s1Up;

        static string D(string encoded) => EncryptManager.getInstance().decode(encoded);

        public static void Register()
        {
            // The one prefab registered as a resource, under an encoded path. It gets one child
            // named after each public AudioSource field of SoundManager, and each field is then
            // set to that child's AudioSource.
            Engine.RegisterResource(D("CwlGGwcZOVc5AVYH"), Engine.Prefab(() =>
            {
                var root = new GameObject("SoundManager");
                var manager = root.AddComponent<SoundManager>();
                foreach (var field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
                    field.SetValue(manager, New(field.Name, root).AddComponent<AudioSource>());
                return root;
            }));
            fireball = Engine.Prefab(() =>
            {
                var g = Body("fireball", 0, 0, 0.2f, 0.2f, null);
                var bullet = g.AddComponent<BulletPlayer_Controller>();
                bullet.bulletMask = 1 << EnemyLayer;
                bullet.bulletDoiHuong = Walls;
                return g;
            });
            mushroom = Engine.Prefab(() =>
            {
                var g = Body("mushroom", 0, 0, 0.4f, 0.44f, D("FgdeKjM8N1c/Elw="));
                g.AddComponent<Item_Nam_Controller>().groundMaskBrick = Walls;
                return g;
            });
            star = Engine.Prefab(() =>
            {
                var g = Body("star", 0, 0, 0.3f, 0.44f, D("Cwdc"));
                g.AddComponent<Item_Sao_Controller>().groundMaskBrick = Walls;
                return g;
            });
            flower = Engine.Prefab(() =>
            {
                var g = New("flower", null, 0, 0, 0, D("EAlS"));
                Box(g, 0.4f, 0.4f, true);
                g.AddComponent<Item_Hoa_Controller>();
                return g;
            });
            // Pop picks the renderer by type, a tk2dTextMesh for text and a tk2dSprite otherwise,
            // and tells Item_Coin_Controller which one it is.
            textCoinAdd = Engine.Prefab(() => Pop("textCoinAdd", TypeItem.text));
            spriteCoinAdd = Engine.Prefab(() => Pop("spriteCoinAdd", TypeItem.coin));
            bulletEnemy4 = Engine.Prefab(() =>
            {
                var g = New("bulletEnemy4", null, 0, 0, 0, D("GhNfGQYgHVc9C0o="));
                Box(g, 0.2f, 0.2f, true);
                g.AddComponent<BulletEnemy_Controller>();
                return g;
            });
            effectAnItem = Engine.Prefab(() => New("effectAnItem"));
            s1Up = Engine.Prefab(() => New("s1Up"));
            Engine.RegisterScene(Home, BuildHome);
            Engine.RegisterScene(Ready, BuildReady);
            Engine.RegisterScene(Main, BuildMain);
        }

        static GameObject New(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0, string tag = "Untagged")
        {
            var g = new GameObject(name) { layer = layer, tag = tag };
            // Parent is set before localPosition, so x and y are relative to the parent: a head at
            // (0, 0.4) under an enemy at (5.5, 0.2) ends up at (5.5, 0.6) in the world.
            g.transform.parent = parent?.transform;
            g.transform.localPosition = new Vector3(x, y, 0f);
            return g;
        }

        static BoxCollider2D Box(GameObject g, float width, float height, bool trigger)
        {
            // Trigger boxes only exchange OnTriggerEnter2D and OnTriggerExit2D through Engine's
            // trigger pass, while CharacterController2D treats only non-trigger boxes as
            // platforms.
            var box = g.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        static GameObject Inactive(GameObject g)
        {
            // LoadScene sends Awake only to objects active in the hierarchy, so an object built
            // inactive gets none until SetActive(true), which is what the show command calls.
            g.SetActive(false);
            return g;
        }

        static T With<T>(string name, GameObject parent = null) where T : Component, new() => New(name, parent).AddComponent<T>();

        /// <summary>A moving thing: trigger box, CharacterController2D over the solid platforms.</summary>
        static GameObject Body(string name, float x, float y, float width, float height, string tag, GameObject parent = null, int layer = 0)
        {
            // Every body is a trigger box moved by a CharacterController2D that stops only against
            // Solid (1792) boxes.
            var g = New(name, parent, x, y, layer, tag ?? "Untagged");
            Box(g, width, height, true);
            g.AddComponent<CharacterController2D>().platformMask = Solid;
            return g;
        }

        static GameObject Pop(string name, TypeItem type)
        {
            var g = New(name);
            if (type == TypeItem.text) g.AddComponent<tk2dTextMesh>(); else g.AddComponent<tk2dSprite>();
            g.AddComponent<Item_Coin_Controller>().typeItem = type;
            return g;
        }

        static void BuildHome()
        {
            // popupExit is built inactive and handed to HomeScene. The settings popup is
            // deactivated only after its buttons and their icon sprites are attached, so its whole
            // tree starts hidden.
            With<HomeScene>("HomeScene").popupExit = Inactive(New("popupExit"));
            With<HomeButton>("HomeButton");
            With<ShowAdmob>("ShowAdmob");
            var setting = With<PopupSetting>("popupSetting");
            setting.btn_sound = New("btn_sound", setting.gameObject);
            setting.btn_music = New("btn_music", setting.gameObject);
            With<UISprite>("icon", setting.btn_sound);
            With<UISprite>("icon", setting.btn_music);
            Inactive(setting.gameObject);
        }

        static void BuildReady()
        {
            var ready = With<ReadyScene>("ReadyScene");
            ready.numLifeCenter = With<UILabel>("numLifeCenter");
            ready.numLevelCenter = With<UILabel>("numLevelCenter");
            ready.numLevelTop = With<UILabel>("numLevelTop");
            ready.numScoreTop = With<UILabel>("numScoreTop");
            ready.numCoinTop = With<UILabel>("numCoinTop");
        }

        static void BuildMain()
        {
            var main = With<MainScene>("MainScene");
            main.cameraObj = New("Camera").transform;
            main.cameraObj.localPosition = new Vector3(0f, 1.5f, -10f);
            // These are children of the camera at x = -3.2 and 3.2, y = -1.7. With the camera at
            // (0, 1.5, -10) they sit at (-3.2, -0.2, -10) and (3.2, -0.2, -10), and they move with
            // it.
            main.postLeftCamera = New("postLeftCamera", main.cameraObj.gameObject, -3.2f, -1.7f).transform;
            main.postRightCamera = New("postRightCamera", main.cameraObj.gameObject, 3.2f, -1.7f).transform;
            main.textScore = With<UILabel>("textScore");
            main.textCoin = With<UILabel>("textCoin");
            main.TextMap = With<UILabel>("TextMap");
            main.textTime = With<UILabel>("textTime");
            main.textCoinAdd_obj = textCoinAdd;
            main.spriteCoinAdd_obj = spriteCoinAdd;
            main.bulletEnemy4 = bulletEnemy4;
            // This root effectWin is the one State counts; popupWin gets a second, separate child
            // of the same name below.
            main.effectWinObj = Inactive(New("effectWin"));
            main.effectAnItem = effectAnItem;
            main.s1Up = s1Up;
            // mask_HeadTrigger is 512 (bricks) and mask_DefaultMap is 1792. layerEnemy is 2048 +
            // 16384 = 18432, covering enemy bodies and their head boxes.
            main.mask_HeadTrigger = 1 << BrickLayer;
            main.mask_DefaultMap = Solid;
            main.layerEnemy = 1 << EnemyLayer | 1 << HeadLayer;
            main.popupPause = Inactive(With<PopupPause>("popupPause").gameObject);
            var win = With<PopupWin>("popupWin");
            win.btn_Next = New("btn_Next", win.gameObject);
            win.lLevelMax = Inactive(New("lLevelMax", win.gameObject));
            win.effectWin = New("effectWin", win.gameObject);
            main.popupWin = Inactive(win.gameObject);
            main.popupLose = Inactive(With<PopupLose>("popupLose").gameObject);
            main.moveButton_Parent = New("moveButton_Parent");
            // The btn command finds these buttons by name (Left, Right, Jump, Down, Shoot) through
            // GameObject.Find, so they must be active. Hiding moveButton_Parent hides all five.
            main.btn_PlayerLeft = With<ETCButton>("Left", main.moveButton_Parent);
            main.btn_PlayerRight = With<ETCButton>("Right", main.moveButton_Parent);
            main.btn_PlayerJump = With<ETCButton>("Jump", main.moveButton_Parent);
            main.btn_PlayerDown = With<ETCButton>("Down", main.moveButton_Parent);
            main.btn_PlayerShoot = With<ETCButton>("Shoot", main.moveButton_Parent);
            main.Ins_Obj_Parent = New("Ins_Obj_Parent");
            // levels[0] to levels[10] hold Level(1) to Level(11). Each public MainScene field
            // whose name starts with level gets the entry for the number after those five letters,
            // so level3 gets levels[2], and every such field name must end in a number from 1 to
            // 11.
            var levels = Enumerable.Range(1, 11).Select(Level).ToArray();
            foreach (var field in typeof(MainScene).GetFields().Where(f => f.Name.StartsWith("level")))
                field.SetValue(main, levels[int.Parse(field.Name.Substring(5)) - 1]);
            With<MainButton>("MainButton");

            // The hero is a root object outside every level. Its box bottom is at 0.25 - 0.25 = 0,
            // level with the top of each level's ground (-0.5 + 0.5).
            var player = Body("hero", -2f, 0.25f, 0.3f, 0.5f, D("CApSDAYm"));
            player.AddComponent<Rigidbody2D>().isKinematic = true;
            player.AddComponent<tk2dSpriteAnimator>();
            player.AddComponent<tk2dSprite>();
            var controller = player.AddComponent<PlayerController>();
            controller.bullet_Obj = fireball;
            controller.shieldObj = Inactive(New("shield", player));
            controller.shieldObj.AddComponent<ShieldRotate>().typeRotate = TypeRotate.left;
        }

        /// <summary>One level's layout, left to right along the way a player runs.</summary>
        static GameObject Level(int number)
        {
            // Every level shares this layout; only the name and the pipe mouths' targets depend on
            // number. Each level is returned inactive, so none is live when the scene loads.
            var level = New("level" + number);
            // ground spans x = -4 to 28 (12 ± 16) and ground2 spans 29 to 44 (36.5 ± 7.5), leaving
            // a one-unit gap between them; both tops are at y = 0.
            Box(New("ground", level, 12f, -0.5f, GroundLayer), 32f, 1f, false);
            Box(New("ground2", level, 36.5f, -0.5f, GroundLayer), 15f, 1f, false);
            Brick(level, "brickCoin", -2f, 2, null);
            Brick(level, "brickMushroom", -1.5f, 0, mushroom);
            Brick(level, "brick0", -1f, 0, null);
            Enemy(level, TypeEnemy.Enemy1, 5.5f, 0.2f);
            for (int i = 1; i <= 4; i++) Brick(level, "brick" + i, 6.5f + 0.5f * i, 0, null);
            // The four bricks sit at x = 7 to 8.5. This enemy at y = 1.7 has its bottom (1.7 - 0.2
            // = 1.5) on their tops (1.25 + 0.25).
            Enemy(level, TypeEnemy.Enemy1, 7.75f, 1.7f, "EnemyOnBricks").enemyCanDoiHuong = true;
            Brick(level, "brickFlower", 10.5f, 0, flower);
            Brick(level, "brickStar", 11f, 0, star);
            Enemy(level, TypeEnemy.Enemy2, 16.5f, 0.2f);
            Enemy(level, TypeEnemy.Enemy3, 18.5f, 0.2f);
            Box(New("pipeDoc", level, 20.5f, 0.4f, PipeLayer), 0.6f, 0.8f, false);
            // The mouth sits on the pipe's top (0.4 + 0.4 = 0.8, mouth from 0.8 to 0.9) and leads
            // to level number + 1.
            Mouth(level, "mouthDoc", 20.5f, 0.85f, 0.4f, 0.1f, TypeMatCong.Doc, number + 1);
            Enemy(level, TypeEnemy.Enemy1, 21.8f, 0.2f, "EnemyPipes");
            Box(New("pipeHoa", level, 23f, 0.6f, PipeLayer), 0.6f, 1.2f, false);
            // The piranha's trigger spans y = 0.75 to 1.15, inside the top of pipeHoa (0.6 + 0.6 =
            // 1.2), and it has no CharacterController2D.
            Box(New("piranha", level, 23f, 0.95f, EnemyLayer, D("EAlSNA0AMFAs")), 0.3f, 0.4f, true).gameObject.AddComponent<EnemyHoaController>();
            var flyer = Enemy(level, TypeEnemy.Enemy4, 25.5f, 1f);
            flyer.posEnemy4Min = 0.4f;
            flyer.posEnemy4Max = 1f;
            flyer.posEnemyShootMin = 0.4f;
            flyer.posEnemyShootMax = 0.6f;
            Box(New("pipeNgang", level, 31f, 0.3f, PipeLayer), 0.8f, 0.6f, false);
            // The side mouth lies on the pipe's left face (31 - 0.4 = 30.6, mouth from 30.5 to
            // 30.6). Its target is capped at 11, so levels 9, 10 and 11 all lead to 11.
            Mouth(level, "mouthNgang", 30.55f, 0.25f, 0.1f, 0.5f, TypeMatCong.Ngang, Math.Min(number + 2, 11));
            Box(New("flagPole", level, 34f, 1.5f, 0, D("GwlHNgw=")), 0.1f, 3f, true);
            New(D("FAdwGi8xLlw0") + number, level, 34.2f, 2.8f).AddComponent<CotCoControler>();
            return Inactive(level);
        }

        static void Brick(GameObject level, string name, float x, int coins, GameObject item)
        {
            // Every brick is a solid 0.5 square centred at y = 1.25, with its underside at 1.0 and
            // its top at 1.5.
            var brick = New(name, level, x, 1.25f, BrickLayer, D("GhRaFgg="));
            Box(brick, 0.5f, 0.5f, false);
            var controller = brick.AddComponent<Brick_Item_Controller>();
            controller.numCoin = coins;
            controller.item_Obj = item;
        }

        static EnemyController Enemy(GameObject level, TypeEnemy type, float x, float y, string name = null)
        {
            var g = Body(name ?? type.ToString(), x, y, 0.4f, 0.4f, D(type == TypeEnemy.Enemy2 ? "HQhWGBpm" : "HQhWGBo="), level, EnemyLayer);
            // The head trigger spans 0.2 to 0.6 above the body's centre, starting at the body's
            // top edge, on HeadLayer.
            Box(New("head", g, 0f, 0.4f, HeadLayer, D("MANSETwxNlw1Hw==")), 0.2f, 0.4f, true);
            g.AddComponent<Rigidbody2D>().isKinematic = true;
            g.AddComponent<tk2dSpriteAnimator>();
            g.AddComponent<tk2dSprite>();
            var enemy = g.AddComponent<EnemyController>();
            enemy.typeEnemy = type;
            enemy.groundMask = Solid;
            enemy.groundMaskBrick = 1 << PipeLayer;
            enemy.posEnemy3FlyMax = 4;
            return enemy;
        }

        static void Mouth(GameObject level, string name, float x, float y, float width, float height, TypeMatCong type, int next)
        {
            var mouth = New(name, level, x, y);
            Box(mouth, width, height, true);
            var controller = mouth.AddComponent<MatCongController>();
            controller.typeMatCong = type;
            controller.numLevelNext = next;
        }
    }
}

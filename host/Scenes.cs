// The host's three scenes, built in code in place of Unity scene files: just the objects, names,
// tags, components and inspector values that the scripts in src/ look up or are handed.
// Prices, HP and attack values are plain placeholders; sprites and textures are blank, named
// after what they show.
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The keys are scene names. Engine.LoadScene indexes this dictionary directly, so a name
        // with no entry throws KeyNotFoundException.
        Engine.scenes["loading"] = Loading;
        Engine.scenes["main"] = Menu;
        Engine.scenes["game"] = Game;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        // The parent setter keeps the world position and rewrites localPosition, so the parent is
        // set first. Setting the position after it makes x, y and z offsets from the parent: under
        // a parent at (-500, 320), x: 10 lands at world (-490, 320).
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // A new object is already active, so SetActive(true) does nothing. While a builder runs,
        // Engine.Wake returns at once, so no script gets Awake or OnEnable until LoadScene wakes
        // the new objects.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0) where T : Component, new()
    {
        return Obj(name, parent, active, x, y).AddComponent<T>();
    }

    static Sprite[] Sprites(string name, int count)
    {
        // The sprites are blank and named name plus index: Sprites("body", 3) gives body0, body1
        // and body2.
        return Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
    }

    /// <summary>A price text with its sibling "icon" Image, as check_body and checkwq look them up.</summary>
    static Text Price(string name)
    {
        GameObject box = Obj(name);
        Add<Image>("icon", box);
        return Add<Text>("price", box);
    }

    static void Loading()
    {
        // LoadScene wakes new objects in creation order, so UnityCallSDK gets Awake and OnEnable
        // before InitializeSDK does.
        Obj("UnityCallSDK").AddComponent<UnityCallSDK>();
        InitializeSDK init = Obj("InitializeSDK").AddComponent<InitializeSDK>();
        init.Notice = Obj("Notice", init.gameObject);
        init.Loading = Obj("Loading", init.gameObject, false);
        init.text = Add<Text>("text", init.gameObject);
    }

    static GameObject[] MenuWeapons(string name)
    {
        // These are seven menu weapon prefabs, name0 to name6. Each has a sprite child carrying
        // the weapon's own name and a trail child, both at local (0, -1.5, 0.5), and each stays
        // out of the scene until Instantiate copies it.
        return Enumerable.Range(0, 7).Select(i =>
        {
            GameObject wq = Obj(name + i);
            Obj("sprite", wq, y: -1.5f, z: 0.5f).AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + i };
            Obj("trail", wq, y: -1.5f, z: 0.5f).AddComponent<TrailRenderer>();
            return Engine.Prefab(wq);
        }).ToArray();
    }

    static void Menu()
    {
        // Fields set after AddComponent still come before the script's Awake, because waking waits
        // until the builder returns; this holds for every script these builders add.
        gameManageMain gm = Obj("gameManageMain").AddComponent<gameManageMain>();
        gm.coinText = Add<Text>("coinText", x: -450, y: 320);
        // coinIcon is handed only to LuckyDraw, as coinTR.
        GameObject coinIcon = Obj("coinIcon", x: -500, y: 320);
        GameObject player = Obj("menuPlayer");
        player.AddComponent<Rigidbody>();
        gm.player = player.transform;
        gm.forceCount = 100;
        gm.bodyImage = player.AddComponent<SpriteRenderer>();
        gm.wqNode = Obj("menuWqNode", player);
        gm.body = Sprites("body", 3);
        // The arrays line up by index: 3 entries each for body sprites, prices and HP, and 7 each
        // for every weapon set's prefabs, prices, icons and attack.
        gm.pieceCount_body = new[] { 0, 0, 500 };
        gm.HPbody = new float[] { 100, 150, 200 };
        gm.pieceText_body = Price("bodyPrice");
        gm.HPbodyText = Add<Text>("HPbodyText");
        gm.firstwq = MenuWeapons("firstwq");
        gm.pieceCount_firstwq = new[] { 0, 100, 200, 0, 300, 400, 0 };
        gm.pieceText_firstwq = Price("firstwqPrice");
        gm.firstwqIcon = Sprites("firstwqIcon", 7);
        gm.atkFirstWq = new float[] { 10, 20, 30, 40, 50, 60, 70 };
        gm.atkFirstWqText = Add<Text>("atkFirstWqText");
        gm.secondwq = MenuWeapons("secondwq");
        gm.pieceCount_secondwq = new[] { 100, 200, 300, 0, 400, 500, 600 };
        gm.pieceText_secondwq = Price("secondwqPrice");
        gm.secondwqIcon = Sprites("secondwqIcon", 7);
        gm.atkSecondWq = new float[] { 10, 20, 30, 40, 50, 60, 70 };
        gm.atkSecondWqText = Add<Text>("atkSecondWqText");
        // These start inactive and are woken only once set active: succesText, noMoneyUI,
        // reduceTime, reduceTip, unlockTip, guide, hide, boxTip and draw.
        gm.succesText = Add<Text>("succesText", active: false);
        gm.noMoneyUI = Obj("noMoneyUI", active: false);
        gm.btnBodyBuy = Obj("btnBodyBuy");
        gm.btnBodyUse = Obj("btnBodyUse");
        gm.btnwpBuy_1 = Obj("btnwpBuy_1");
        gm.btnwpUse_1 = Obj("btnwpUse_1");
        gm.btnwpBuy_2 = Obj("btnwpBuy_2");
        gm.btnwpUse_2 = Obj("btnwpUse_2");
        gm.btnBodyReceive = Obj("btnBodyReceive");
        gm.btnwq1Receive = Obj("btnwq1Receive");
        gm.btnwq2Receive = Obj("btnwq2Receive");
        gm.tipBody_Box = Obj("tipBody_Box");
        gm.tipBody_Text = Add<Text>("tipBody_Text", gm.tipBody_Box);
        gm.tipBody_Slider = Add<Slider>("tipBody_Slider", gm.tipBody_Box);
        gm.tipwq1_Box = Obj("tipwq1_Box");
        gm.tipwq1_AD = Obj("tipwq1_AD");
        gm.tipwq1_Text = Add<Text>("tipwq1_Text", gm.tipwq1_AD);
        gm.tipwq1_Slider = Add<Slider>("tipwq1_Slider", gm.tipwq1_AD);
        gm.tipwq2_Box = Obj("tipwq2_Box");
        gm.tipwq2_AD = Obj("tipwq2_AD");
        gm.tipwq2_Text = Add<Text>("tipwq2_Text", gm.tipwq2_AD);
        gm.tipwq2_Slider = Add<Slider>("tipwq2_Slider", gm.tipwq2_AD);
        gm.tipBody_Receive = Obj("tipBody_Receive");
        gm.tipwq1_Receive = Obj("tipwq1_Receive");
        gm.tipwq2_Receive = Obj("tipwq2_Receive");
        // lockwq carries the lockBackground image and a CanvasGroup, whose alpha show prints.
        // lockImage shows lock, and the unlock sprite sits only in the field, on no object.
        gm.lockwq = Obj("lockwq");
        gm.lockwq.AddComponent<Image>().sprite = new Sprite { name = "lockBackground" };
        gm.lockwq.AddComponent<CanvasGroup>();
        gm.lockImage = Obj("lockImage", gm.lockwq);
        gm.lockImage.AddComponent<Image>().sprite = new Sprite { name = "lock" };
        gm.unlock = new Sprite { name = "unlock" };
        gm.reduceTime = Obj("reduceTime", active: false);
        gm.reduceTime_Text = Add<Text>("reduceTime_Text", gm.reduceTime);
        gm.reduceTip = Obj("reduceTip", active: false);
        gm.unlockTip = Obj("unlockTip", active: false);
        gm.guide = Obj("guide", active: false);
        gm.hide = Obj("hide", active: false);
        gm.box2 = Obj("box2");
        gm.boxTip = Obj("boxTip", active: false);
        gm.rewardSprites = new[] { new Sprite { name = "freeBox" }, new Sprite { name = "secondBox" } };
        gm.draw = Obj("draw", active: false);
        gm.rewardImage = Add<Image>("rewardImage", gm.draw);

        // draw starts inactive, so the Awake and OnEnable of LuckyDraw wait until draw is set
        // active. Its icons are children of drawMain, at x -200, 0, 200 and 400.
        LuckyDraw draw = gm.draw.AddComponent<LuckyDraw>();
        draw.gameManager = gm;
        draw.coinText = gm.coinText;
        draw.coinTR = coinIcon.transform;
        draw.main = Obj("drawMain", gm.draw);
        draw.Icons = Add<Image>("Icons", draw.main);
        draw.IconsL = Add<Image>("IconsL", draw.main, x: -200);
        draw.IconsR = Add<Image>("IconsR", draw.main, x: 200);
        draw.IconsA = Add<Image>("IconsA", draw.main, x: 400);
        // These are the same four Images in two orders. imageOrigins runs Icons, IconsR, IconsA,
        // IconsL. images runs IconsL, Icons, IconsR, IconsA, which is left to right by x.
        draw.imageOrigins = new[] { draw.Icons, draw.IconsR, draw.IconsA, draw.IconsL };
        foreach (Image icon in draw.imageOrigins) icon.gameObject.AddComponent<DOTweenAnimation>();
        draw.images = new List<Image> { draw.IconsL, draw.Icons, draw.IconsR, draw.IconsA };
        // Of the six prize sprites, firstwq6 shares its name with the last first-set weapon sprite
        // and prefab.
        draw.sprites = new[] { "coins100", "coins1000", "coins2000", "coins300", "firstwq6", "coins500" }.Select(n => new Sprite { name = n }).ToArray();
        draw.frame = Obj("frame", draw.main);
        draw.frame.AddComponent<DOTweenAnimation>();
        draw.settlementUI = Obj("settlement", gm.draw, false);
        draw.weaponOneObject = Obj("weaponOne", draw.settlementUI);
        draw.weaponTwoObject = Obj("weaponTwo", draw.settlementUI);
        draw.coin = Obj("coin", draw.settlementUI);
        draw.coin_Text = Add<Text>("coinPrize", draw.coin);
        // wq1_Anim, wq2_Anim and coin_Anim start inactive. The coin path tweens sit on the three
        // coin children of coin_Anim.
        draw.wq1_Anim = Obj("wq1_Anim", gm.draw, false);
        draw.wq1_Anim.AddComponent<DOTweenPath>();
        draw.wq2_Anim = Obj("wq2_Anim", gm.draw, false);
        draw.wq2_Anim.AddComponent<DOTweenPath>();
        draw.coin_Anim = Obj("coin_Anim", gm.draw, false);
        // The coins rest where their path ends, on the menu's coin icon.
        draw.coinPrefabs = Enumerable.Range(0, 3).Select(i => Obj("coin" + i, draw.coin_Anim, x: -500, y: 320)).ToArray();
        foreach (GameObject coin in draw.coinPrefabs) coin.AddComponent<DOTweenPath>();
        draw.treasureBox = Obj("treasureBox", gm.draw, false);
        // box2Anim is a root, not under draw, so draw's active state does not reach it.
        draw.box2Anim = Obj("box2Anim", active: false);
        draw.box2Anim.AddComponent<DOTweenAnimation>();

        Obj("cloud", y: 5).AddComponent<rotateMe>().speed = 1;
    }

    static GameObject[] GameWeapons(string name)
    {
        return Enumerable.Range(0, 7).Select(i =>
        {
            // Game weapon prefabs are tagged wq and hang on a HingeJoint with connected anchor (0,
            // 0, 0.5). Index 3 gets a BoxCollider and the rest a SphereCollider, and unlike the
            // menu prefabs they have no trail.
            GameObject wq = Obj(name + i, tag: "wq");
            wq.AddComponent<HingeJoint>().connectedAnchor = new Vector3(0, 0, 0.5f);
            if (i == 3) wq.AddComponent<BoxCollider>();
            else wq.AddComponent<SphereCollider>();
            Obj("sprite", wq, y: -1.5f, z: 0.5f).AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + i };
            return Engine.Prefab(wq);
        }).ToArray();
    }

    static void Game()
    {
        GameObject player = Obj("Player", tag: "Player");
        playerControl control = player.AddComponent<playerControl>();
        HPshow hp = player.AddComponent<HPshow>();
        hp.blood_red = new Texture2D { name = "blood_red" };
        hp.blood_black = new Texture2D { name = "blood_black" };
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>().isKinematic = true;
        control.body = Add<SpriteRenderer>("body", player);
        control.wqNode = Obj("wqNode", player);
        control.wqNode.AddComponent<Rigidbody>().isKinematic = true;
        // The HP values match the menu's HPbody, and each goes with the body sprite at the same
        // index.
        control.bodyHitPoints = new float[] { 100, 150, 200 };
        control.bodyImage = Sprites("body", 3);
        control.mouseMove = 1.5f;
        control.firstwq = GameWeapons("firstwq");
        control.secondwq = GameWeapons("secondwq");

        // gameManage.hit finds this camera by the tag "camera" and sets its ObjectShake.shake to
        // 0.5.
        GameObject cam = Obj("Main Camera", z: -10, tag: "camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<ObjectShake>();
        gameManage gm = Obj("gameManage", tag: "gameManage").AddComponent<gameManage>();
        gm.image = Add<Image>("result", gm.gameObject, false);
        gm.fail = new Sprite { name = "fail" };

        create waves = Obj("create").AddComponent<create>();
        // There are four wave counts and three enemy prefabs. The prefabs are bare objects with no
        // component, kept out of the scene by Engine.Prefab.
        waves.enemyCountForLevel = new[] { 0, 2, 3, 4 };
        waves.enemyForLevel = new[] { "enemy0", "enemy1", "boss" }.Select(n => Engine.Prefab(Obj(n))).ToArray();
        waves.enemyTip = Obj("enemyTip", active: false);

        // The touch plane lies in front of the player and leaves a strip at the top of the screen.
        GameObject plane = Obj("touchPlane", y: -1, z: -1, tag: "touchPlane");
        // Taken as a unit box scaled by localScale, the plane spans x -18 to 18 and y -10 to 8
        // around (0, -1), so y 8 to 10 is the strip left at the top.
        plane.transform.localScale = new Vector3(36, 18, 1);
        plane.AddComponent<BoxCollider>();
        // Four walls tagged edge frame the area. edgeU and edgeD are 40 by 2 at y 10 and -10.
        // edgeL and edgeR are 2 by 22 at x -18 and 18, so edgeL spans x -19 to -17.
        foreach ((string edge, float x, float y, float w, float h) in new[] { ("edgeU", 0f, 10f, 40f, 2f), ("edgeD", 0f, -10f, 40f, 2f), ("edgeL", -18f, 0f, 2f, 22f), ("edgeR", 18f, 0f, 2f, 22f) })
        {
            GameObject e = Obj(edge, x: x, y: y, tag: "edge");
            e.transform.localScale = new Vector3(w, h, 1);
            e.AddComponent<BoxCollider>();
        }
        Obj("sound").AddComponent<soundResources>();
    }
}

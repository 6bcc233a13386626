/*
 * Checks level-building components, visual effects, the frame-rate light switch, a debug overlay
 * and small helpers. Most tests build a throwaway scene with Scene and keep the built objects in
 * locals assigned inside the build lambda. The assertions run after Game.Wait, so the components
 * have had their frames. The first two tests also start the real level and shop scenes to check
 * the same components there.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using CT.Utility;
using RENLEZA;
using RENLEZA.Game;
using RENLEZA.Game.Move.Patterns;
using RENLEZA.UI;
using Utility;
using static Build;

public class ToolsTests
{
    // A fresh engine with scene "T" built and loaded.
    static void Scene(Action build)
    {
        // A fresh temp file per scene keeps PlayerPrefs saved by earlier tests out of the new
        // engine.
        EngineHost.PlayerPrefsPath = Path.GetTempFileName();
        EngineHost.Reset();
        EngineHost.RegisterScene("T", build);
        Application.LoadLevel("T");
    }

    static Renderer Cube(Transform parent, Material material, bool enabled = true)
    {
        Renderer renderer = Build.Cube("Cube", parent, Vector3.zero, Vector3.one, material).GetComponent<Renderer>();
        renderer.enabled = enabled;
        return renderer;
    }

    /// <summary>
    /// Transforms each vertex to world space and joins them in filter order, so meshes can be
    /// compared however they are parented.
    /// </summary>
    static Vector3[] World(params MeshFilter[] filters) =>
        filters.SelectMany(f => f.mesh.vertices.Select(v => f.transform.localToWorldMatrix.MultiplyPoint(v))).ToArray();

    /// <summary>
    /// Exact and order-sensitive: the lengths match and each pair of points is equal under Vector3
    /// ==.
    /// </summary>
    static bool Same(Vector3[] a, Vector3[] b) => a.Length == b.Length && a.Zip(b).All(p => p.First == p.Second);

    [Fact]
    public void LevelToolsBuildTheGeometry()
    {
        Game.Start("1_1_001", 2);
        // Keys by material name, so two combined meshes with one material would make ToDictionary
        // throw.
        var combined = EngineHost.SceneObjects.Where(o => o.name == "Combined mesh")
            .ToDictionary(o => o.GetComponent<Renderer>().sharedMaterial.name, o => o.GetComponent<MeshFilter>());
        Assert.Equal(new[] { "Ground", "Wall" }, combined.Keys.OrderBy(k => k));
        // The combined meshes hold exactly the world vertices of their sources, in the same order,
        // and the source pieces lose their renderers.
        Assert.True(Same(World(Game.Get<MeshFilter>("Ground")), World(combined["Ground"])));
        Assert.True(Same(World(Game.Get<MeshFilter>("WallEnd1"), Game.Get<MeshFilter>("WallEnd2")), World(combined["Wall"])));
        Assert.Null(Game.Get<Renderer>("WallEnd1"));
        // ColliderMaker leaves one collider under WallGroup, sized 3x1x1 at (0, 0.5, 0).
        Collider wall = Assert.Single(Game.Find("WallGroup").GetComponentsInChildren<Collider>());
        Assert.Equal(("Collider", new Vector3(0, 0.5f, 0), new Vector3(3, 1, 1)), (wall.name, wall.transform.position, wall.transform.localScale));
        ColliderMaker maker = Game.Get<ColliderMaker>("WallGroup");
        // Disabling and re-enabling must not add a second collider.
        maker.enabled = false;
        maker.enabled = true;
        Assert.Single(Game.Find("WallGroup").GetComponentsInChildren<Collider>());

        Material red = new Material("Red"), blue = new Material("Blue"), green = new Material("Green");
        Transform block = null, wallGroup = null, loader = null;
        UIWidget[] widgets = null;
        Renderer[] painted = null;
        Renderer hidden = null;
        AddGameMenu addMenu = null;
        GameObject combiner = null;
        MeshFilter part = null;
        // The lambda runs when scene T loads and writes into these locals, which the assertions
        // after it read.
        Scene(() =>
        {
            combiner = Build.Cube("Combiner", null, new Vector3(5, 0, 0), Vector3.one, red);
            combiner.AddComponent<CombineChildren>();
            part = Cube(combiner.transform, red).GetComponent<MeshFilter>();
            GameObject grid = Go("Grid");
            // Round snaps to steps of 1/roundValue: 1.13 times 4 is 4.52, rounded to 5, giving
            // 1.25; 0.3 times 4 rounds to 1, giving 0.25.
            grid.AddComponent<Round>().roundValue = 4;
            block = Go("Block", grid.transform, 1.13f, -1.13f, 0.3f).transform;
            wallGroup = Go("WallGroup", grid.transform, 2.9f, 3).transform;
            GameObject panel = Go("Panel");
            // Depth starts at 10 on the panel and rises by one per level, reaching the inactive
            // grandchild too.
            panel.AddComponent<SetDepth>().depth = 10;
            GameObject child = Go("Child", panel.transform), grandchild = Go("Grandchild", child.transform);
            grandchild.SetActive(false);
            widgets = new[] { panel, child, grandchild }.Select(g => g.AddComponent<UIWidget>()).ToArray();
            // Renderers using the from material get to; the green cube keeps its own.
            Repaint paint = Add<Repaint>("Paint");
            paint.from = red;
            paint.to = blue;
            painted = new[] { Cube(paint.transform, red), Cube(paint.transform, green) };
            hidden = Cube(Add<EnableRenderers>("Lit").transform, red, false);
            // PrefabLoader puts the crate at the loader's position under Slot, and the loader
            // object is destroyed.
            loader = Go("Loader", Go("Slot").transform, 3, 0, 4).transform;
            loader.gameObject.AddComponent<PrefabLoader>().prefab = EngineHost.CreatePrefab("Crate");
            addMenu = Add<AddGameMenu>("AddGameMenu");
            addMenu.gameMenuPref = EngineHost.CreatePrefab("GameMenuPrefab");
        });
        Game.Wait(1);
        Assert.Equal((new Vector3(1.25f, -1.25f, 0.25f), new Vector3(3, 0.5f, 0)), (block.localPosition, wallGroup.localPosition));
        Assert.Equal(new[] { 10, 11, 12 }, widgets.Select(w => w.depth));
        Assert.Equal(new[] { blue, green }, painted.Select(r => r.sharedMaterial));
        Assert.True(hidden.enabled && loader == null);
        Transform crate = Game.Find("Crate(Clone)").transform;
        Assert.Equal(("Slot", new Vector3(3, 0, 4)), (crate.parent.name, crate.position));
        // Re-enabling the component and cloning its holder must still leave a single game menu.
        addMenu.enabled = false;
        addMenu.enabled = true;
        UnityEngine.Object.Instantiate(addMenu.gameObject); // as a reload rebuilds it from its serialized fields
        Assert.Single(EngineHost.SceneObjects, o => o.name == "GameMenuPrefab(Clone)");
        // One material: the combiner's own renderer draws both cubes.
        Assert.True(combiner.GetComponent<Renderer>()?.enabled);
        // Twice one cube's vertex count: the combiner's own cube plus its child.
        Assert.Equal(2 * part.mesh.vertices.Length, combiner.GetComponent<MeshFilter>().mesh.vertices.Length);
    }

    [Fact]
    public void EffectsRevealFadeFollowAndSlide()
    {
        Game.Start("Shop", 1);
        // The enabled count is read on four frames in a row and rises by one each frame.
        Renderer[] parts = EngineHost.SceneObjects.First(o => o.name == "LightPreview(Clone)").GetComponentsInChildren<Renderer>();
        int[] shown = new int[4];
        for (int i = 0; i < 4; i++, Game.Wait(1))
            shown[i] = parts.Count(r => r.enabled);
        Assert.Equal(new[] { 0, 1, 2, 3 }, shown);
        Game.Do("center MediumShopTank");
        GameObject medium = EngineHost.SceneObjects.First(o => o.name == "MediumPreview(Clone)");
        // The medium preview starts with one renderer shown; Show turns them all on at once.
        Assert.Equal(1, medium.GetComponentsInChildren<Renderer>().Count(r => r.enabled));
        medium.GetComponent<TankRenderer>().Show();
        Assert.All(medium.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));

        HealthIcon icon = null;
        AutoDestruct hide = null, remove = null;
        GameObject panel = null;
        SmoothFollow follow = null;
        TweenController slide = null, drawer = null;
        UIWidget widget = null;
        ButtonEventControl button = null;
        Scene(() =>
        {
            icon = Add<HealthIcon>("Icon");
            icon.gameObject.AddComponent<UISprite>();
            icon.hideSpeed = 3;
            hide = Add<AutoDestruct>("Hide");
            remove = Add<AutoDestruct>("Remove");
            // Both end after 0.5 s: with disable set, Hide is only deactivated, while Remove is
            // destroyed.
            hide.lifeTime = remove.lifeTime = 0.5f;
            hide.disable = true;
            follow = Add<SmoothFollow>("Camera");
            // The camera ends at (-7, 5, 2): ten units behind a target at (3, 0, 2) turned 90
            // degrees and five units up, inside the ±50 limits.
            follow.Target = Go("Target", null, 3, 0, 2).transform;
            follow.Target.rotation = Quaternion.Euler(0, 90, 0);
            follow.constXMin = follow.constZMin = -50;
            follow.constXMax = follow.constZMax = 50;
            TweenPosition tween = Add<TweenPosition>("Panel");
            panel = tween.gameObject;
            tween.from = new Vector3(0, -100, 0);
            tween.duration = 0.2f;
            slide = panel.AddComponent<TweenController>();
            // With only a forward tween, Hide plays it back to (0, -100, 0) and then deactivates
            // the panel.
            slide.forwardTweenPosition = tween;
            TweenPosition drawIn = Add<TweenPosition>("Drawer"), drawOut = drawIn.gameObject.AddComponent<TweenPosition>();
            drawIn.from = drawOut.to = new Vector3(0, -100, 0);
            drawIn.duration = drawOut.duration = 0.2f;
            drawer = drawIn.gameObject.AddComponent<TweenController>();
            (drawer.forwardTweenPosition, drawer.backTweenPosition) = (drawIn, drawOut);
            widget = Add<UIWidget>("Widget");
            // BasedOnHeight in landscape 1280x720, Free after the switch to portrait 720x1280.
            widget.gameObject.AddComponent<SmartBasedOn>().targetWidget = widget;
            button = Add<ButtonEventControl>("Button");
            button.transform.localScale = new Vector3(2, 2, 2);
            button.pressedScale = new Vector3(1.8f, 1.8f, 1.8f);
        });
        icon.HideAndDestroy();
        slide.Show();
        drawer.Show();
        Game.Wait(8);
        // After eight frames at hideSpeed 3 the icon is mid-fade, neither opaque nor gone.
        Assert.InRange(icon.GetComponent<UISprite>().color.a, 0.1f, 0.9f);
        Assert.True(hide.gameObject.activeSelf && remove != null);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, widget.keepAspectRatio);
        button.OnPress();
        Vector3 pressed = button.transform.localScale;
        button.OnRelease();
        Assert.Equal((new Vector3(1.8f, 1.8f, 1.8f), new Vector3(2, 2, 2)), (pressed, button.transform.localScale));

        slide.Hide();
        drawer.Hide();
        EngineHost.SetScreen(720, 1280);
        Game.Wait(25);
        // Twenty-five frames cover the 0.2 s out tween, after which the drawer is deactivated.
        Assert.False(drawer.gameObject.activeSelf);
        drawer.Show();
        Game.Wait(3);
        Assert.InRange(drawer.transform.localPosition.y, -90, -10); // slides in again
        drawer.Hide();
        Game.Wait(1);
        // One frame after Hide the drawer is still active while its out tween runs.
        Assert.True(drawer.gameObject.activeSelf);
        Assert.True(icon == null && hide != null && !hide.gameObject.activeSelf && remove == null && !panel.activeSelf);
        Assert.Equal(new Vector3(0, -100, 0), panel.transform.localPosition);
        Assert.Equal(UIWidget.AspectRatioSource.Free, widget.keepAspectRatio);
        // Ninety frames let the follow settle within 0.01 of its goal.
        Game.Wait(90);
        Assert.True(Vector3.Distance(new Vector3(-7, 5, 2), follow.transform.position) < 0.01f);
        // Puts back the landscape screen the other tests expect.
        EngineHost.SetScreen(1280, 720);
    }

    [Fact]
    public void DynamicLightFollowsTheFrameRate()
    {
        DynamicSettings settings = null;
        Scene(() => settings = Add<DynamicSettings>("DynamicSettings"));
        try
        {
            foreach (int fps in new[] { 30, 45, 60 })
            {
                // Each simulated frame lasts 1/fps s, so fps*7 frames is seven seconds of
                // counting.
                EngineHost.FrameTime = 1f / fps;
                Game.Wait(fps * 7);
                // The second closes on the first frame past it: one frame more may count.
                Assert.InRange(settings.fps, fps, fps + 1);
                Assert.Equal(fps == 60, settings.DynamicLightEnabled);
            }
        }
        finally
        {
            // Restores the 30 fps frame time even when an assertion fails.
            EngineHost.FrameTime = 1f / 30;
        }
    }

    [Fact]
    public void DbugShowsTheNodeStateAndPostsOnActive()
    {
        Game.Start("Menu", 1);
        Assert.Equal("Next State: Inactive\nCurrent State: Inactive", EngineHost.GuiText);
        Assert.DoesNotContain("[Dialog] Active", Game.Log.ToString());
        Game.Wait(70);
        Assert.Equal("Next State: Active\nCurrent State: Active", EngineHost.GuiText);
        // Exactly one log line, so the post happens once on activation and not every frame.
        Assert.Single(Game.Log.ToString().Split('\n'), l => l.StartsWith("[Dialog] Active"));
    }

    [Fact]
    public void HelpersFindShuffleToggleAndKeep()
    {
        XMLNode doc = new XMLParser().Parse("<shop><item id=\"a\"><name>Sword</name></item><item id=\"b\"/></shop>");
        // Paths alternate name and index; "shop>0>item" lists both items, "@id" reads an attribute
        // and "_text" holds element text.
        Assert.Equal(2, doc.GetNodeList("shop>0>item").Count);
        Assert.Equal("b", doc.GetValue("shop>0>item>1>@id"));
        Assert.Equal("Sword", doc.GetNode("shop>0>item>0>name>0")["_text"]);
        // A missing path gives null instead of throwing.
        Assert.Null(doc.GetValue("shop>0>price"));
        // A node stored under a new key is reached without an index.
        XMLNode outer = new XMLNode { ["item"] = doc.GetNode("shop>0>item>1") };
        Assert.Equal("b", outer.GetValue("item>@id"));

        var list = Enumerable.Range(0, 20).ToList();
        list.Shuffle();
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
        // With 20 items, ending in the original order is unlikely enough to assert against.
        Assert.NotEqual(Enumerable.Range(0, 20), list);

        MoveArea first = null, second = null;
        Scene(() =>
        {
            first = Add<MoveArea>("First");
            first.maxX = first.maxZ = 10;
            second = Add<MoveArea>("Second");
            second.minX = 5;
            second.maxX = 20;
            second.maxZ = 10;
            Add<Utility.DontDestroyOnLoad>("Keeper");
            Go("Other");
        });
        MAController areas = MAController.instance;
        // x 7 lies in both areas and First is returned; x 12 fits only Second, and x 0 fits
        // neither.
        Assert.Same(first, areas.FindMoveArea(new Vector3(7, 0, 5)));
        Assert.Same(second, areas.FindMoveArea(new Vector3(12, 0, 5)));
        Assert.Null(areas.FindMoveArea(new Vector3(0, 0, 5)));

        GameObject[] group = { Go("On"), Go("Off"), null };
        group[1].SetActive(false);
        // The null entry is passed over, and Off starts inactive so that true is seen to reach it.
        group.SetActive(false);
        Assert.False(group[0].activeSelf || group[1].activeSelf);
        group.SetActive(true);
        Assert.True(group[0].activeSelf && group[1].activeSelf);

        EngineHost.RegisterScene("U", () => { });
        // Loading U keeps the DontDestroyOnLoad object and drops the plain one.
        Application.LoadLevel("U");
        Assert.NotNull(Game.Find("Keeper"));
        Assert.Null(Game.Find("Other"));
    }
}

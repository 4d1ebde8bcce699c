// Jobs 29 to 38: the tools, dragged by the player through UGUIDrag onto their targets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ToolScene;

public class ToolJobTests : GameTest
{
    [Fact]
    public void RubbingFadesTargetsStepByStepWithProgressThenFinishes()
    {
        Build();
        // Two dirt targets 2 apart; rubbing only a first shows that each target's fade fills half
        // of the bar.
        BoxCollider2D a = Target("dirt1", 0, 0), b = Target("dirt2", 2, 0);
        AlphaChangeTool tool = Tool<AlphaChangeTool>(a, b);
        tool._UseType = AlphaChangeTool.HoverType.Hide;
        float shown = 0;
        // Records the bar's value at the moment the tool reports finished.
        tool.OnfinishToolevent.AddListener(() => shown = Bar.GetPersent());
        // The UI one fades Images in; the painter one sets its canvases opaque, then rubs them
        // away; Tool3AlphaChange finishes without locking, its first target on again.
        Image spot = Target("spot", 0, 2).gameObject.AddComponent<Image>();
        // Starts clear, so the Show tool's fade-in shows as the alpha rising to 1.
        spot.color = Color.clear;
        AlphaImgChangeTool ui = Tool<AlphaImgChangeTool>(spot.GetComponent<Collider2D>());
        ui._UseType = AlphaImgChangeTool.HoverType.Show;
        RenderTexturePainter paint = Target("paint", 2, 2).gameObject.AddComponent<RenderTexturePainter>();
        // Set to 0.5 so the end check of 0 shows that the painter tool first made its canvas
        // opaque and then rubbed it away.
        paint.canvasAlpha = 0.5f;
        AlphaPainterChangeTool painter = Tool<AlphaPainterChangeTool>(paint.GetComponent<Collider2D>());
        // A Show painter starts its canvas clear and fades it in.
        RenderTexturePainter ink = Target("ink", 6, 2).gameObject.AddComponent<RenderTexturePainter>();
        AlphaPainterChangeTool inker = Tool<AlphaPainterChangeTool>(ink.GetComponent<Collider2D>());
        inker._UseType = AlphaPainterChangeTool.HoverType.Show;
        BoxCollider2D shade = Target("shade", 4, 2);
        Tool3AlphaChange tool3 = Tool<Tool3AlphaChange>(shade);
        // Count gives a function that returns how often the event has fired so far; each one is
        // called at the end.
        var ends = new[] { Count(ui.OnfinishToolevent), Count(painter.OnfinishToolevent), Count(tool3.OnfinishToolevent) };

        // 8 frames on a only: a is part faded, b is untouched, and the bar reads (1 - alpha of a)
        // * 50, so an alpha of 0.6 would read 20.
        Rub(tool, 8, At(a));
        Assert.InRange(Alpha(a), 0.1f, 0.9f);
        Assert.Equal(1f, Alpha(b));
        Assert.Equal((1 - Alpha(a)) * 50, Bar.GetPersent(), 3);
        // A short rub of the Show painter, whose canvas starts clear, leaves its alpha between 0.1
        // and 0.9.
        Rub(inker, 8, At(ink));
        Assert.InRange(ink.canvasAlpha, 0.1f, 0.9f);
        Rub(tool, 40, At(a), At(b));
        Rub(inker, 50, At(ink));
        Rub(ui, 50, At(spot));
        Rub(painter, 50, At(paint));
        Rub(tool3, 50, At(shade));
        Run(1f);
        // The bar read 100 when the tool finished, with both targets fully faded and their
        // colliders off.
        Assert.Equal(100f, shown);
        Assert.True(tool.toolFinished && ui.toolFinished && painter.toolFinished);
        Assert.True(Alpha(a) == 0 && Alpha(b) == 0 && !a.enabled && !b.enabled);
        // The tool ends back at its home position, and the target markers are all cleared.
        Assert.True(At(tool) == Home);
        Assert.Equal(0, Markers.childCount);
        Assert.True(spot.color.a == 1 && paint.canvasAlpha == 0 && Alpha(shade) == 0);
        Assert.True(ink.canvasAlpha == 1 && inker.toolFinished);
        Assert.All(ends, e => Assert.Equal(1, e()));
        // Tool3AlphaChange finishes without locking: its event fired once, yet toolFinished stays
        // false, the tool stays enabled and its target is on again.
        Assert.True(!tool3.toolFinished && tool3.IsToolEnable() && shade.enabled);
        AssertNoErrors();
    }

    [Fact]
    public void RubbingTimesFillsTheBarPassByPassThenFinishes()
    {
        Build();
        BoxCollider2D hair = Target("hair", 0, 0);
        HoverTimesTool tool = Tool<HoverTimesTool>(hair);
        // Two passes are needed, and each one fills half of the bar.
        tool._Times = 2;
        tool._Speed = 10;
        var passes = Count(tool.OnHoverconfirmEvent);
        // The comb and the drag check count a stroke each 0.2 s, a stage each _perRate + 1.
        CombTool comb = Tool<CombTool>(Target("fringe", 2, 0));
        T1DragCheck check = Tool<T1DragCheck>(Target("brow", 2, 0));
        // A stroke counts each 0.2 s and a stage each _perRate + 1 strokes, so with 3 a stage
        // takes 4 strokes, about 0.8 s; _AllNum 2 asks for two stages.
        comb._perRate = check._perRate = 3;
        comb._AllNum = check._AllNum = 2;
        var counts = new[] { Count(comb.onFinishOnceEvent), Count(comb.onAllFinishEvent), Count(check.onFinishOnceEvent), Count(check.onAllFinishEvent) };

        // 3 frames is only part of the first pass, so the bar sits between 1 and 49.
        Rub(tool, 3, At(hair));
        Assert.InRange(Bar.GetPersent(), 1, 49);
        Rub(tool, 30, At(hair));
        Rub(comb, 120, At(comb.colliders[0]));
        Rub(check, 120, At(check.colliders[0]));
        Run(1f);
        Assert.Equal(2, passes());
        Assert.True(tool.toolFinished && !hair.enabled);
        Assert.True(At(tool) == Home);
        // Per tool, two once-events (one for each stage) and one all-finish event.
        Assert.Equal(new[] { 2, 1, 2, 1 }, counts.Select(c => c()));
        Assert.True(comb.toolFinished && check.toolFinished && comb.CurrentChangeNum == 2);
        AssertNoErrors();
    }

    [Fact]
    public void BubblesSpawnUpToTheCountThenTheRemoverPopsThemAll()
    {
        Build();
        BoxCollider2D head = Target("head", 0, 0);
        // A 4 by 1 head, so a sweep from x -1.9 to 1.9 stays inside it.
        head.size = new Vector2(4, 1);
        GameObject bubble = new GameObject("bubble");
        FlowScenes.Register(bubble);
        BubbleTool foam = Tool<BubbleTool>(head);
        foam.bubblePrefabs = new[] { bubble.transform };
        // maxCount 5 caps the bubbles however long the sweep.
        foam.maxCount = 5;
        var added = Count(foam.onCountChange);
        var full = Count(foam.onComplete);
        Vector3 left = new Vector3(-1.9f, 0, 0), right = new Vector3(1.9f, 0, 0);

        // A short sweep from x -1.9 to -1 makes some of the five but not all; the bar reads
        // progress * 100.
        Sweep(foam, 3, left, new Vector3(-1, 0, 0));
        Assert.InRange(foam.bubbles.Count, 1, 4);
        Assert.Equal(foam.progress * 100, Bar.GetPersent(), 3);
        Sweep(foam, 10, left, right);
        Run(1f);
        Assert.Equal(5, foam.bubbles.Count);
        Assert.All(foam.bubbles, t => Assert.Equal(head.transform, t.parent));
        // onCountChange fired once per bubble, five in all, and onComplete once; the head's
        // collider is then off.
        Assert.True(added() == 5 && full() == 1 && foam.toolFinished && !head.enabled);

        BubbleRemoveTool rinse = Tool<BubbleRemoveTool>(head);
        // A copy, so whatever the rinse does to its own list leaves foam.bubbles to check
        // afterwards.
        rinse._bubble = new List<Transform>(foam.bubbles);
        var rinsed = Count(rinse.onComplete);
        // The rinse sweep runs 0.5 higher and goes 0.7 past the right end.
        Sweep(rinse, 10, left + new Vector3(0, 0.5f, 0), right + new Vector3(0.7f, 0.5f, 0));
        Run(1f);
        // Unity's == makes destroyed bubbles compare equal to null.
        Assert.All(foam.bubbles, t => Assert.True(t == null));
        Assert.True(rinsed() == 1 && rinse.toolFinished);
        Assert.True(At(rinse) == Home);
        AssertNoErrors();
    }

    static T Drop<T>() where T : CollisionTriggerTool
    {
        // Each target is named after the tool type plus Target and placed at (2, 1): L4DragTool's
        // is L4DragToolTarget, as checked below.
        return Tool<T>(Target(typeof(T).Name + "Target", 2, 1));
    }

    [Fact]
    public void DroppingOnATargetConfirmsAndEachToolDoesItsPart()
    {
        Build();
        DragHoverTool hover = Drop<DragHoverTool>();
        L4DragTool l4 = Drop<L4DragTool>();
        // With _isEnableCol set, the test expects the tool to store the target's name in colname
        // and switch its collider off on confirm.
        l4._isEnableCol = true;
        L5DragTool l5 = Drop<L5DragTool>();
        DragBackHideTool hide = Drop<DragBackHideTool>();
        DragCheckNobacktool stay = Drop<DragCheckNobacktool>();
        TDragNoBackTool slide = Drop<TDragNoBackTool>();
        // The slide tool's container is its target itself.
        slide.collidersContainer = slide.colliders[0].transform;
        WaterPourTool pour = Drop<WaterPourTool>();
        ParticleSystem water = Scenes.Child(pour.gameObject, "water").AddComponent<ParticleSystem>();
        SpoonMedicTool spoon = Drop<SpoonMedicTool>();
        Image dose = Scenes.Child(spoon.gameObject, "show").AddComponent<Image>();
        Tool61DragTool spray = Drop<Tool61DragTool>();
        spray._particleSystem = Scenes.Child(spray.gameObject, "mist").AddComponent<ParticleSystem>();
        ChangeBottleTool label = Drop<ChangeBottleTool>();
        GlueShowTool glue = Drop<GlueShowTool>();
        Image glued = glue.colliders[0].gameObject.AddComponent<Image>();
        glued.color = Color.clear;
        // The glue moves above the target, then 50 right and 50 down from there.
        Vector3 far = Vector3.zero;
        // Tracks the glue's rightmost point during the run; the expected x of 52 is the target's x
        // of 2 plus 50.
        Watch(() => { if (At(glue).x > far.x) far = At(glue); });
        BagMiniDrag pill = Drop<BagMiniDrag>(), wrong = Drop<BagMiniDrag>();
        // The two bag tools differ only by name; noPill is expected never to confirm and to go
        // home, while pill shrinks to zero.
        wrong.name = "noPill";
        var confirms = new[] { Count(hover.OnHoverconfirmEvent), Count(l4.OnHoverconfirmEvent), Count(l5.OnHoverconfirmEvent),
            Count(hide.OnHoverconfirmEvent), Count(stay.OnHoverconfirmEvent), Count(slide.OnHoverconfirmEvent),
            Count(pour.OnHoverconfirmEvent), Count(spoon.OnHoverconfirmEvent), Count(spray.OnHoverconfirmEvent),
            Count(spray.OnFinishEvent) };
        var pills = new[] { Count(pill.OnHoverconfirmEvent), Count(wrong.OnHoverconfirmEvent) };

        foreach (BaseTool t in new BaseTool[] { hover, l4, l5, hide, stay, slide, pour, spoon, spray, label, glue, pill, wrong })
            Rub(t, 10, new Vector3(2, 1, 0));
        Run(2f);
        Assert.All(confirms, c => Assert.Equal(1, c()));
        Assert.Equal(new[] { 1, 0 }, pills.Select(c => c()));
        // Only these go home; stay, slide, pour and pill stay where the drop left them.
        foreach (BaseTool t in new BaseTool[] { hover, l4, l5, hide, spoon, spray, label, glue, wrong })
            Assert.True(At(t) == Home);
        Assert.True(hover.IsToolEnable() && l5.colliders[0].enabled);
        Assert.True(l4.colname == "L4DragToolTarget" && !l4.colliders[0].enabled);
        Assert.True(hide.tool_default_Image.color.a == 0 && !hide.drag.enabled);
        Assert.True(stay._hoverthing == stay.colliders[0] && !stay._hoverthing.enabled);
        Assert.True(At(stay) == new Vector3(2, 1, 0));
        // The sliding tool is expected to end at x -78.
        Assert.Equal(-78f, At(slide).x, 3);
        Assert.True(water.isPlaying && pour._hoverthing == pour.colliders[0]);
        // The pour tool tilts to 80 degrees and its water plays.
        Assert.Equal(80f, pour.tool_default_Image.transform.localEulerAngles.z, 3);
        Assert.True(dose.color.a == 1 && dose.transform.localScale == Vector3.one);
        Assert.True(spray._particleSystem.isPlaying && spray.toolFinished);
        Assert.True(label.toolFinished && !label.colliders[0].enabled);
        Assert.Equal(2, GameObject.Find("/Canvas").transform.childCount); // the spoon's and the label's stars
        Assert.Equal(1f, glued.color.a);
        Assert.True(Mathf.Abs(far.x - 52) < 0.1f && Mathf.Abs(far.y + 48.3f) < 0.1f, far.ToString());
        Assert.True(pill.transform.localScale == Vector3.zero && pill.tool_default_Image.color.a == 0 && !pill.drag.enabled);

        // Sending stay and pour home by hand brings both back and stops the water.
        stay.BackPosition();
        pour.BackPosition();
        Run(1.5f);
        Assert.True(At(stay) == Home);
        Assert.True(At(pour) == Home);
        Assert.False(water.isPlaying);
        AssertNoErrors();
    }

    static BoxCollider2D[] Pair(string name, float y)
    {
        // Two targets at x 0 and 2 on height y, named name1 and name2.
        return new[] { Target(name + "1", 0, y), Target(name + "2", 2, y) };
    }

    [Fact]
    public void TouchingEveryTargetFinishesAfterTheLast()
    {
        Build();
        BoxCollider2D[] dots = Pair("dot", 2), nails = Pair("nail", 0);
        // The dots start clear, and the dotter should make them opaque and disable them.
        foreach (BoxCollider2D dot in dots) dot.GetComponent<SpriteRenderer>().color = Color.clear;
        DragHoverNumTool dotter = Tool<DragHoverNumTool>(dots);
        foreach (BoxCollider2D nail in nails) Scenes.Child(nail.gameObject, "Image");
        ClipTool clip = Tool<ClipTool>(nails);
        clip._cuttoolImg = Sprite();
        clip.tool_used_sprite = Sprite();
        // These two lock on each hit and go home between targets.
        T2DragAnimTool stamp = Tool<T2DragAnimTool>(Pair("mark", -2));
        DragHoverAnimTool dropper = Tool<DragHoverAnimTool>(Pair("drop", 4));
        Animator anim = Scenes.Child(dropper.gameObject, "water").AddComponent<Animator>();
        anim.gameObject.AddComponent<AnimEventH>();
        var counts = new[] { Count(dotter.OnWholeFinishEvt), Count(clip.OnHoverFinishEvent), Count(stamp.OnHoverconfirmEvent),
            Count(stamp.OnHoverFinishEvent), Count(dropper.OnHoverconfirmEvent), Count(dropper.OnFinishEvent) };

        Rub(dotter, 10, At(dots[0]), At(dots[1]));
        Rub(clip, 10, At(nails[0]), At(nails[1]));
        // One target per pass, since the stamp and the dropper lock on each hit and go home
        // between targets.
        for (int i = 0; i < 2; i++)
        {
            Rub(stamp, 10, At(stamp.colliders[i]));
            Rub(dropper, 10, At(dropper.colliders[i]));
            Run(0.3f);
            Assert.Equal("waterDrop", anim.currentState);
            // Sends the animation's frame event by hand; afterwards the animator is expected back
            // in New State.
            anim.gameObject.SendMessage("onFrameEvent");
            Run(1.5f);
        }
        // The dotter and the clip fire once for the whole set; the stamp and the dropper confirm
        // once per target, two each, and finish once.
        Assert.Equal(new[] { 1, 1, 2, 1, 2, 1 }, counts.Select(c => c()));
        Assert.True(dotter.toolFinished && clip.toolFinished && stamp.toolFinished);
        Assert.All(dots, d => Assert.True(Alpha(d) == 1 && !d.enabled));
        // Each cut nail's Image slides down to y -500.
        Assert.All(nails, n => Assert.Equal(-500f, n.transform.Find("Image").localPosition.y, 3));
        Assert.Equal(clip.tool_used_sprite, clip.tool_default_Image.sprite);
        Assert.All(stamp.colliders.Concat(dropper.colliders), c => Assert.Equal(0f, Alpha(c)));
        Assert.Equal("New State", anim.currentState);
        Assert.True(new BaseTool[] { dotter, clip, stamp, dropper }.All(t => At(t) == Home));
        AssertNoErrors();
    }

    [Fact]
    public void CarryingItemsToThePlateLaysThemThereThenFinishes()
    {
        Build();
        Plate plate, cupPlate, snotPlate;
        Transform items = Items(2, 1, out plate), cups = Items(0, 2, out cupPlate), snots = Items(-2, 2, out snotPlate);
        CleanTool clean = Tool<CleanTool>();
        clean.collidersContainer = items;
        clean.plate = plate;
        clean.MoveingSprite = clean.PlaceSprite = new[] { Sprite() };
        // The cup one carries both in one drag; the snot one shows the count on the bar.
        CupCleanTool cup = Tool<CupCleanTool>();
        cup.collidersContainer = cups;
        cup.plate = cupPlate;
        cup.MoveingSprite = cup.PlaceSprite = new[] { Sprite(), Sprite() };
        // cleanCount 2 means two items are carried before the tool finishes.
        cup.cleanCount = 2;
        SnotCleanTool snot = Tool<SnotCleanTool>();
        snot.collidersContainer = snots;
        snot.plate = snotPlate;
        snot.MoveingSprite = snot.PlaceSprite = new[] { Sprite(), Sprite() };
        snot.cleanCount = 2;
        var bars = new List<float>();
        snot.OnCatchSuccessEvent.AddListener(() => bars.Add(Bar.GetPersent()));
        var counts = new[] { Count(clean.OnCatchSpriteEvent), Count(clean.OnCatchSuccessEvent), Count(clean.onAllFinishEvent),
            Count(cup.OnCatchSpriteEvent), Count(cup.OnCatchSuccessEvent), Count(cup.onAllFinishEvent), Count(snot.onAllFinishEvent) };

        Rub(clean, 25, At(items.GetChild(0)), At(plate));
        // The cup tool carries both cups in one drag: item, plate, item, plate.
        Rub(cup, 25, At(cups.GetChild(0)), At(cupPlate), At(cups.GetChild(1)), At(cupPlate));
        // The snot tool takes two drags with a 1 s wait between them; the bar reads 50 after the
        // first and 100 after the second.
        Rub(snot, 25, At(snots.GetChild(0)), At(snotPlate));
        Run(1f);
        Rub(snot, 25, At(snots.GetChild(1)), At(snotPlate));
        Run(1f);
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 1, 1 }, counts.Select(c => c()));
        Assert.Equal(new[] { 50f, 100f }, bars);
        foreach (BaseTool t in new BaseTool[] { clean, cup, snot })
            Assert.True(t.toolFinished && At(t) == Home);
        Assert.Equal(clean.PlaceSprite, plate.GetComponentsInChildren<Image>().Select(i => i.sprite));
        Assert.Equal(cup.PlaceSprite, cupPlate.GetComponentsInChildren<Image>().Select(i => i.sprite));
        Assert.Equal(2, snotPlate.GetComponentsInChildren<Image>().Length);
        foreach (Transform t in new[] { items, cups, snots })
            Assert.All(t.Cast<Transform>(), i => Assert.False(i.gameObject.activeSelf));
        Assert.False(plate.isShowing || cupPlate.isShowing || snotPlate.isShowing);
        AssertNoErrors();
    }

    [Fact]
    public void StrikingTheMatchOnTheBoxLightsTheCandle()
    {
        Build();
        Transform box = new GameObject("matchbox").transform, candleBox = new GameObject("candleBox").transform;
        // The strike target at the origin sits under the box container, and the wick at (3, 1)
        // sits under the candle box.
        Target("strike", 0, 0, box);
        Target("wick", 3, 1, candleBox);
        GameObject candle = new GameObject("candle");
        Transform candleFire = Scenes.Child(candle, "candleFire").transform;
        candleFire.localScale = Vector3.zero;
        MatchTwiceTool match = Tool<MatchTwiceTool>();
        Transform fire = Scenes.Child(match.gameObject, "Fire").transform;
        fire.localScale = Vector3.zero;
        match.collidersContainer = box;
        match._CandleBox = candleBox;
        match._Candle = candle.transform;
        var counts = new[] { Count(match.OnCatchSpriteEvent), Count(match.OnCatchSuccessEvent) };
        bool lit = false;
        // lit catches any frame where the match burns and the candle does not yet, which shows
        // that the match was struck before it reached the wick.
        Watch(() => lit |= fire.localScale == Vector3.one && candleFire.localScale == Vector3.zero);

        Rub(match, 50, At(box.GetChild(0)), At(candleBox.GetChild(0)));
        Run(1f);
        Assert.True(lit);
        Assert.Equal(new[] { 1, 1 }, counts.Select(c => c()));
        // At the end the candle burns and the match flame is out.
        Assert.Equal(Vector3.one, candleFire.localScale);
        Assert.Equal(Vector3.zero, fire.localScale);
        Assert.True(At(match) == Home);
        AssertNoErrors();
    }

    static RenderTexturePainter Painter() { return new GameObject("painter").AddComponent<RenderTexturePainter>(); }

    static PaintCompleteChecker Checker()
    {
        GameObject go = new GameObject("area");
        go.AddComponent<BoxCollider2D>();
        PaintCompleteChecker checker = go.AddComponent<PaintCompleteChecker>();
        // These checkers use a grid of 4 and a brush radius of 0.5 over their box; the sweeps from
        // x -0.5 to 0.5 are expected to cover it.
        checker.gridSize = 4;
        checker.brushRadius = 0.5f;
        return checker;
    }

    [Fact]
    public void PaintingLaysPixelsAndCoveringTheAreaFinishesTheTool()
    {
        Build();
        Vector3 left = new Vector3(-0.5f, 0, 0), right = new Vector3(0.5f, 0, 0);
        LinePaintTool pen = Tool<LinePaintTool>();
        pen.painterCanvas = Painter();
        pen.PenColor = Color.red;
        // The others paint (or erase) until their checker reports the area covered.
        MakePaintOnTool blush = Tool<MakePaintOnTool>();
        blush.painterCanvas = new[] { Painter() };
        blush._checkers = Checker();
        PaintOnCheckTool brush = Tool<PaintOnCheckTool>();
        brush.painterCanvas = Painter();
        brush._checkers = Checker();
        ScribleCheckCleanTool eraser = Tool<ScribleCheckCleanTool>();
        eraser.painterCanvas = new[] { Painter() };
        eraser._checkers = Checker();
        // The eraser's canvas starts filled, so erasing has something to clear.
        eraser.painterCanvas[0].ShowScribbleComplete();
        float shown = 0;
        blush.onPaintOnceFinishEvt.AddListener(() => shown = Bar.GetPersent());
        var ends = new[] { Count(blush.onPaintOnceFinishEvt), Count(brush.onPaintFinishEvt), Count(eraser.onAllFinishEvent) };

        foreach (BaseTool t in new BaseTool[] { pen, blush, brush, eraser })
            Sweep(t, 10, left, right);
        Run(1f);
        Assert.Equal(Color.red, pen.painterCanvas.renderTexture.GetPixel(128, 128));
        // Row 250 lies off the pen's line, so it stays transparent.
        Assert.Equal(0f, pen.painterCanvas.renderTexture.GetPixel(128, 250).a);
        Assert.Equal(100f, shown);
        Assert.All(ends, e => Assert.Equal(1, e()));
        // Entries 0 to 2 read pixel 128, 128 on the swept line; entry 3 reads row 250 of the
        // eraser canvas, off the line, which stays opaque.
        Assert.Equal(new[] { 1f, 1f, 0f, 1f }, new[] { blush.painterCanvas[0], brush.painterCanvas, eraser.painterCanvas[0], eraser.painterCanvas[0] }
            .Select((p, i) => p.renderTexture.GetPixel(128, i < 3 ? 128 : 250).a));
        foreach (BaseTool t in new BaseTool[] { blush, brush, eraser })
            Assert.True(t.toolFinished && !t.IsToolEnable() && At(t) == Home);
        AssertNoErrors();
    }

    [Fact]
    public void TappingAPanelItemPastesItOnTheTargetsAndSelectClosesThePanel()
    {
        Build();
        GameObject panel = new GameObject("panel");
        panel.SetActive(false);
        panel.AddComponent<ToolsImageLoader>().selectBtn = Scenes.Child(panel, "select").AddComponent<UIButtonDown>();
        for (int i = 0; i < 2; i++)
            Scenes.Child(panel, "item" + i).AddComponent<CollisionClickTool>().tool_default_Image = panel.transform.GetChild(i + 1).gameObject.AddComponent<Image>();
        FlowScenes.Register(panel);
        SecondTools tray = new GameObject("SecondTools").AddComponent<SecondTools>();
        Transform ears = new GameObject("ears").transform;
        BoxCollider2D left = Target("earL", -1, 0, ears), right = Target("earR", 1, 0, ears);

        Transform shown = tray.loadSecondTools("DUG1001/panel");
        ToolsImageLoader loader = shown.GetComponent<ToolsImageLoader>();
        // Index 1 is item1, given the child order built above.
        CollisionClickTool ring = shown.GetComponentsInChildren<CollisionClickTool>()[1];
        ring.collidersContainer = ears;
        // The container is read again after it is set to the ears.
        ring.updateContainer();
        var pasted = new List<string>();
        // Each paste logs the tool and collider names and shows the select button.
        ring.OnPastered += (t, col) => { pasted.Add(t.toolName + ":" + col.name); loader.showSelectBtn(); };
        int selected = 0;
        loader.OnSelectItem += () => selected++;
        Run(0.1f);
        Assert.False(loader.selectBtn.gameObject.activeSelf);
        Pointer.Tap(ring);
        // One tap pastes item1 on both ears in child order and turns their colliders off.
        Assert.Equal(new[] { "item1:earL", "item1:earR" }, pasted);
        Assert.False(left.enabled || right.enabled);
        Assert.True(loader.selectBtn.gameObject.activeSelf);
        Pointer.Tap(loader.selectBtn);
        Assert.Equal(1, selected);
        Assert.False(loader.selectBtn.gameObject.activeSelf);

        tray.hideTools();
        Run(0.5f);
        // Hiding moves the tray down to y -400, and popping brings it back to 0.
        Assert.Equal(new Vector3(0, -400, 0), tray.transform.localPosition);
        tray.popTools();
        Run(0.5f);
        Assert.Equal(Vector3.zero, tray.transform.localPosition);
        tray.loadSecondTools("DUG1001/panel");
        Run(0.1f);
        // Loading again destroys the old panel and leaves a single child.
        Assert.True(shown == null && tray.transform.childCount == 1);
        AssertNoErrors();
    }

    [Fact]
    public void DraggingMarksEachLiveTargetAndReleasingClearsTheMarks()
    {
        Build();
        BoxCollider2D eye = Target("eye", 0, 1), nose = Target("nose", 2, 1), mouth = Target("mouth", 4, 1), chin = Target("chin", 4, -1);
        // mouth's collider is off and chin's object is inactive, so only eye and nose get markers.
        mouth.enabled = false;
        chin.gameObject.SetActive(false);
        L5DragTool tool = Tool<L5DragTool>(eye, nose, mouth, chin);
        string seen = null;
        tool.onDragBeginEvent.AddListener(() => seen = string.Join(",", Markers.Cast<Transform>().Select(m => m.name + m.position)));

        Rub(tool, 5, new Vector3(-2, 2, 0));
        // Markers are named after their targets and sit at the targets' positions.
        Assert.Equal("eye" + At(eye) + ",nose" + At(nose), seen);
        // Releasing the tool clears every marker.
        Assert.Equal(0, Markers.childCount);
        FingerTips hand = FingerTips.Create(GameObject.Find("/Canvas").transform);
        hand.showTips(At(eye), At(nose), 1f);
        Run(0.5f);
        // Half way, x lies between 0.5 and 1.9, on the way to the nose at 2.
        Assert.InRange(At(hand).x, 0.5f, 1.9f);
        Run(0.6f);
        // By 1.1 s the hand is back near the eye.
        Assert.InRange(At(hand).x, 0f, 0.5f);
        hand.showScale(At(eye), Vector3.one, 2 * Vector3.one, 0.5f, 1);
        Run(0.6f);
        // The hand reaches scale 2 within 0.6 s.
        Assert.Equal(2 * Vector3.one, hand.transform.localScale);
        AssertNoErrors();
    }
}

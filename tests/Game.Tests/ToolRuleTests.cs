// The rules the tools rest on: going home, locks, hover filtering, the two-phase fades, the plate.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static ToolScene;

/// <summary>
/// Each test builds a fresh scene, drives tools through Rub and Run, and ends by asserting that no
/// errors were logged.
/// </summary>
public class ToolRuleTests : GameTest
{
    /// <summary>Records what CollisionTriggerTool passes on to a tool: its hovered targets and the hover-outs.</summary>
    class HoverProbe : CollisionTriggerTool
    {
        /// <summary>
        /// Collects the name of every collider passed to OnToolHover, across all frames, so
        /// duplicates pile up while the pointer stays on a target.
        /// </summary>
        public List<string> hovered = new List<string>();
        public int outs;
        protected override void OnToolHover(Collider2D[] cols) { hovered.AddRange(cols.Select(c => c.name)); }
        protected override void OnToolHoverOut() { outs++; }
    }

    [Fact]
    public void HoverReachesOnlyTheToolsOwnTargetsAndLeavingFiresOnce()
    {
        Build();
        BoxCollider2D mine = Target("mine", 0, 1);
        Target("other", 2, 1);
        // The probe and the rinse tool are both given only "mine", so "other" at (2, 1) lies in
        // their path without being one of their targets.
        HoverProbe probe = Tool<HoverProbe>(mine);
        BubbleRemoveTool rinse = Tool<BubbleRemoveTool>(mine);
        rinse._bubble = new List<Transform>();
        var rinseHovers = Count(rinse.onHoverCollisionsEvt);

        // The drag passes over "other" first, then rests on "mine", then moves to (2, -1), away
        // from both targets; the hovers should name only "mine", and the single move away from it
        // should fire exactly one hover-out.
        Rub(probe, 10, new Vector3(2, 1, 0), At(mine), new Vector3(2, -1, 0));
        Assert.NotEmpty(probe.hovered);
        Assert.All(probe.hovered, n => Assert.Equal("mine", n));
        Assert.Equal(1, probe.outs);
        // Held on "other" alone, the rinse tool must raise no hover event; the same rub onto
        // "mine" must raise at least one.
        Rub(rinse, 10, new Vector3(2, 1, 0));
        Assert.Equal(0, rinseHovers());
        Rub(rinse, 10, At(mine));
        Assert.NotEqual(0, rinseHovers());
        AssertNoErrors();
    }

    [Fact]
    public void AToolBackHomeIsUsableAgainUnlessFinished()
    {
        Build();
        BoxCollider2D spot = Target("spot", 2, 1);
        L5DragTool tool = Tool<L5DragTool>(spot);
        var hits = Count(tool.OnHoverconfirmEvent);
        DragHoverNumTool once = Tool<DragHoverNumTool>(Target("dot", 2, -1));

        Rub(tool, 10, At(spot));
        // Right after release the tool is disabled while it travels back; one second later it
        // should be at Home and enabled again.
        Assert.False(tool.IsToolEnable());
        Run(1f);
        Assert.True(tool.IsToolEnable() && At(tool) == Home);
        Rub(tool, 10, At(spot));
        // The second rub landing on the spot proves the returned tool works again: two
        // confirmations in total.
        Assert.Equal(2, hits());
        Rub(once, 10, At(once.colliders[0]));
        Run(1f);
        // The one-shot tool also returns Home, but once finished it must stay disabled.
        Assert.True(once.toolFinished && At(once) == Home);
        Assert.False(once.IsToolEnable());
        AssertNoErrors();
    }

    [Fact]
    public void ALockedOrFinishedToolDoesNotReact()
    {
        Build();
        BoxCollider2D spot = Target("spot", 2, 1);
        L5DragTool tool = Tool<L5DragTool>(spot);
        var hits = Count(tool.OnHoverconfirmEvent);
        var drags = Count(tool.onDragBeginEvent);
        CollisionClickTool sticker = Tool<CollisionClickTool>(Target("cheek", 0, 2));
        int pasted = 0;
        sticker.OnPastered += (t, c) => pasted++;
        DragHoverNumTool once = Tool<DragHoverNumTool>(Target("dot", 2, -1));

        tool.SetLocked();
        sticker.SetLocked();
        Rub(tool, 10, At(spot));
        Pointer.Tap(sticker);
        // While locked, the rub neither moves the tool from Home nor raises a hover, drag or paste
        // event.
        Assert.True(hits() == 0 && drags() == 0 && pasted == 0 && At(tool) == Home);
        tool.SetUnlocked();
        sticker.SetUnlocked();
        Rub(tool, 10, At(spot));
        Pointer.Tap(sticker);
        Assert.True(hits() == 1 && pasted == 1);

        Rub(once, 10, At(once.colliders[0]));
        Run(1f);
        // The one-shot tool is already finished, so this second drag, toward the origin, must
        // leave it at Home.
        Rub(once, 10, Vector3.zero);
        Assert.True(At(once) == Home);
        AssertNoErrors();
    }

    [Fact]
    public void TwoPhaseFadesRunThereAndBackWithTheBarInHalves()
    {
        Build();
        foreach (AlphaChangeTool.HoverType type in new[] { AlphaChangeTool.HoverType.ShowToHide, AlphaChangeTool.HoverType.HideToShow })
        {
            // ShowToHide starts the sprite at alpha 0 and HideToShow starts it at 1; either way
            // the fade is expected to reach the opposite alpha halfway through and return to the
            // start.
            float start = type == AlphaChangeTool.HoverType.ShowToHide ? 0 : 1;
            BoxCollider2D spot = Target(type.ToString(), 2, 1);
            spot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, start);
            AlphaChangeTool tool = Tool<AlphaChangeTool>(spot);
            tool._UseType = type;
            var seen = new List<(float bar, float alpha)>();
            tool.onUpdateOnceEvent.AddListener(() => seen.Add((Bar.GetPersent(), Alpha(spot))));
            tool.OnfinishToolevent.AddListener(() => seen.Add((Bar.GetPersent(), Alpha(spot))));

            Rub(tool, 100, At(spot));
            Run(2f);
            // For example, ShowToHide should record (50, 1) at its midpoint and end on (100, 0);
            // the bar readings must also never go down.
            Assert.Contains((50f, 1 - start), seen);
            Assert.Equal((100f, start), seen.Last());
            Assert.Equal(seen.Select(s => s.bar).OrderBy(b => b), seen.Select(s => s.bar));
            // When finished, the tool is expected to disable the target's collider.
            Assert.True(tool.toolFinished && !spot.enabled);
        }
        AssertNoErrors();
    }

    [Fact]
    public void DroppingTheCarriedItemBeforeThePlatePutsItBack()
    {
        Build();
        Plate plate;
        // One item at (0, 0) and a plate at (3, 0).
        Transform items = Items(0, 1, out plate);
        Collider2D item = items.GetChild(0).GetComponent<Collider2D>();
        CleanTool tool = Tool<CleanTool>();
        tool.collidersContainer = items;
        tool.plate = plate;
        tool.MoveingSprite = tool.PlaceSprite = new[] { Sprite() };
        var placed = Count(tool.OnCatchSuccessEvent);

        // Dropping the item anywhere short of the plate should leave it active and collidable,
        // send the tool Home, and place nothing.
        Rub(tool, 10, At(item));
        Run(1f);
        Assert.True(item.gameObject.activeSelf && item.enabled && At(tool) == Home);
        Assert.False(plate.isShowing);
        Assert.Equal(0, placed());
        // Carrying the item onto the plate should place it exactly once and deactivate it.
        Rub(tool, 25, At(item), At(plate));
        Run(1f);
        Assert.Equal(1, placed());
        Assert.False(item.gameObject.activeSelf);
        AssertNoErrors();
    }
}

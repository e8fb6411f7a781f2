/*
 * Checks the runestone-removal plugin against the stubbed game with xUnit, which builds a fresh
 * instance of this class for each test and disposes it afterwards. The constructor adds the plugin
 * to a host object, sets a scene and local player, holds Left Shift and E, and sends console
 * output to a writer, because the stub Player.Message prints there. Each test builds stones with
 * Stone and calls RuneStone.Interact or GetHoverText, expecting the plugin's patches to change
 * their results. Dispose destroys the host, which sends OnDestroy to the plugin.
 */
using System;
using System.IO;
using RemoveRunestones;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PluginTests : IDisposable
{
    private readonly GameObject _host = new GameObject();
    private readonly StringWriter _hud = new StringWriter();

    public PluginTests()
    {
        _host.AddComponent<RemoveRunestonesPlugin>();
        ZNetScene.instance = new ZNetScene();
        Player.m_localPlayer = new Player();
        // Input.Held is static and shared by every test, so it is cleared before the shortcut keys
        // are held again.
        Input.Held.Clear();
        Input.Held.UnionWith(new[] { KeyCode.LeftShift, KeyCode.E });
        // Collects every message the stub Player.Message prints, so tests can search it for the
        // plugin's text.
        Console.SetOut(_hud);
    }

    public void Dispose() => Object.Destroy(_host);

    private static RuneStone Stone(bool networked)
    {
        var stone = new GameObject();
        // A non-null m_zdo makes ZNetView.IsValid return true; null gives a stone whose view is
        // invalid.
        stone.AddComponent<ZNetView>().m_zdo = networked ? new object() : null;
        return stone.AddComponent<RuneStone>();
    }

    [Fact]
    public void LocalPlayerWithKeysRemovesNetworkedRunestone()
    {
        var stone = Stone(true);
        Assert.True(stone.Interact(Player.m_localPlayer, false, false));
        // A removal must both claim ownership of the view and mark the object destroyed.
        Assert.True(stone.gameObject.GetComponent<ZNetView>().m_owned);
        Assert.True(stone.gameObject.destroyed);
        Assert.Contains("Runestone removed", _hud.ToString());
    }

    [Fact]
    public void InvalidViewHoldOtherCharacterOrMissingModifierLeaveRunestone()
    {
        var invalid = Stone(false);
        // Interact still returns true for an invalid view, and the player is told the stone cannot
        // be removed.
        Assert.True(invalid.Interact(Player.m_localPlayer, false, false));
        Assert.Contains("Cannot remove this runestone", _hud.ToString());
        var stone = Stone(true);
        // None of these three calls may remove the stone: a hold interaction, a character other
        // than the local player, and Left Shift no longer held.
        stone.Interact(Player.m_localPlayer, true, false);
        stone.Interact(new Player(), false, false);
        Input.Held.Remove(KeyCode.LeftShift);
        stone.Interact(Player.m_localPlayer, false, false);
        Assert.False(invalid.gameObject.destroyed || stone.gameObject.destroyed);
    }

    [Fact]
    public void HoverTextShowsHintUnlessTurnedOff()
    {
        var stone = Stone(true);
        // The stub KeyboardShortcut.ToString lists modifiers before the main key and splits
        // LeftShift into Left Shift, giving this hint.
        Assert.EndsWith("\n[<color=yellow><b>Left Shift + E</b></color>] Remove", stone.GetHoverText());
        RemoveRunestonesPlugin.ShowHoverHint.Value = false;
        Assert.DoesNotContain("Remove", stone.GetHoverText());
    }

    [Fact]
    public void IsAllowedFollowsRequireAdminAndEnabled()
    {
        RemoveRunestonesPlugin.RequireAdmin.Value = true;
        // ZNet.instance is still null here, since only this test sets it, so with RequireAdmin on
        // removal is refused.
        Assert.False(RemoveRunestonesPlugin.IsAllowed());
        ZNet.instance = new ZNet { m_adminOrHost = true };
        Assert.True(RemoveRunestonesPlugin.IsAllowed());
        // With Enabled off, removal is refused even for an admin or host.
        RemoveRunestonesPlugin.Enabled.Value = false;
        Assert.False(RemoveRunestonesPlugin.IsAllowed());
    }

    [Fact]
    public void DestroyingPluginUndoesPatches()
    {
        // Destroying the host sends OnDestroy to the plugin, after which the hover text must lose
        // the hint.
        Object.Destroy(_host);
        Assert.DoesNotContain("Remove", Stone(true).GetHoverText());
    }
}

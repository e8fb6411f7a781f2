// Does BepInEx's part and plays the player, holding the keys named in args.
using RemoveRunestones;
using UnityEngine;

var host = new GameObject();
host.AddComponent<RemoveRunestonesPlugin>();
ZNetScene.instance = new ZNetScene();
Player.m_localPlayer = new Player();
// Each argument must be a KeyCode name such as E or LeftShift; Enum.Parse throws on any other.
foreach (var key in args) Input.Held.Add(System.Enum.Parse<KeyCode>(key));

// Tries one stone with a valid network view and one without, printing its hover text and whether
// Interact removed it.
foreach (var networked in new[] { true, false })
{
    var stone = new GameObject();
    stone.AddComponent<ZNetView>().m_zdo = networked ? new object() : null;
    var runeStone = stone.AddComponent<RuneStone>();
    System.Console.WriteLine(runeStone.GetHoverText());
    runeStone.Interact(Player.m_localPlayer, false, false);
    System.Console.WriteLine(stone.destroyed ? "-> removed" : "-> still there");
}

// Sends OnDestroy to the plugin.
Object.Destroy(host);

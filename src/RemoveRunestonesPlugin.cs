/*
 * Lets a player remove a runestone by pressing a configurable key shortcut while interacting with
 * it, and hints at this on its hover text. Awake binds the settings into static entries and only
 * then applies Harmony patches, so patches never read unbound entries. A prefix on
 * RuneStone.Interact destroys the stone's networked object when IsAllowed passes and the shortcut
 * is held; otherwise normal interaction runs. A postfix on GetHoverText appends the hint under the
 * same permission check.
 */
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace RemoveRunestones
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public class RemoveRunestonesPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "com.pelvefen.removerunestones";
        public const string PluginName = "RemoveRunestones";
        public const string PluginVersion = "1.0.0";

        /// <summary>
        /// Static so the patch classes can read them; they stay null until Awake binds them.
        /// </summary>
        internal static ConfigEntry<bool> Enabled;
        internal static ConfigEntry<KeyboardShortcut> RemoveKey;
        internal static ConfigEntry<bool> RequireAdmin;
        internal static ConfigEntry<bool> ShowHoverHint;

        private Harmony _harmony;

        private void Awake()
        {
            Enabled = Config.Bind(
                "General", "Enabled", true,
                "Enable or disable the mod.");
            RemoveKey = Config.Bind(
                "General", "RemoveKey",
                new KeyboardShortcut(KeyCode.E, KeyCode.LeftShift),
                "Hold the modifier and press the key while looking at a runestone to remove it. " +
                "Default: Left Shift + E.");
            RequireAdmin = Config.Bind(
                "General", "RequireAdmin", false,
                "If true, only server admins (or the host in single player) can remove runestones.");
            ShowHoverHint = Config.Bind(
                "General", "ShowHoverHint", true,
                "Show a hint on the runestone hover text.");

            _harmony = new Harmony(PluginGuid);
            _harmony.PatchAll();
        }

        private void OnDestroy()
        {
            // Unpatching by this instance's Id removes only the patches this plugin applied.
            _harmony?.UnpatchAll(_harmony.Id);
        }

        /// <summary>
        /// Disabled gives false; with RequireAdmin off anyone may remove; otherwise a missing
        /// network instance denies and the admin-or-host check decides.
        /// </summary>
        internal static bool IsAllowed()
        {
            if (!Enabled.Value) return false;
            if (!RequireAdmin.Value) return true;
            if (ZNet.instance == null) return false;
            return ZNet.instance.LocalPlayerIsAdminOrHost();
        }
    }

    [HarmonyPatch(typeof(RuneStone), nameof(RuneStone.Interact))]
    internal static class Runestone_Interact_Patch
    {
        /// <summary>
        /// Returning true runs the original Interact; returning false skips it, with __result set
        /// to true to report the interaction as handled.
        /// </summary>
        private static bool Prefix(RuneStone __instance, Humanoid character, bool hold, bool alt, ref bool __result)
        {
            // Held interactions fall through, so only a single press can remove a stone.
            if (hold) return true;

            var player = character as Player;
            // Casting to object makes this a plain reference null check; interactions by anyone
            // but the local player pass through untouched.
            if ((object)player == null || player != Player.m_localPlayer) return true;

            if (!RemoveRunestonesPlugin.IsAllowed()) return true;
            if (!RemoveRunestonesPlugin.RemoveKey.Value.IsPressed()) return true;

            // Searched upward because the networked view may sit on a parent of the runestone
            // component.
            var nview = __instance.GetComponentInParent<ZNetView>();
            // The interaction is still consumed here, so the original Interact does not run.
            if (nview == null || !nview.IsValid())
            {
                player.Message(MessageHud.MessageType.Center, "Cannot remove this runestone");
                __result = true;
                return false;
            }

            // Ownership is claimed first so this client owns the object when it asks the scene to
            // destroy it.
            nview.ClaimOwnership();
            ZNetScene.instance.Destroy(nview.gameObject);

            player.Message(MessageHud.MessageType.Center, "Runestone removed");
            __result = true;
            return false;
        }
    }

    [HarmonyPatch(typeof(RuneStone), nameof(RuneStone.GetHoverText))]
    internal static class Runestone_HoverText_Patch
    {
        private static void Postfix(ref string __result)
        {
            if (!RemoveRunestonesPlugin.ShowHoverHint.Value) return;
            if (!RemoveRunestonesPlugin.IsAllowed()) return;

            var key = RemoveRunestonesPlugin.RemoveKey.Value;
            // Appends a new line with the shortcut's string form in bold yellow rich text,
            // followed by "Remove".
            __result += $"\n[<color=yellow><b>{key}</b></color>] Remove";
        }
    }
}

// Stand-in for the game's classes that the plugin calls and patches.
using UnityEngine;

public class Humanoid : MonoBehaviour
{
}

public class Player : Humanoid
{
    public static Player m_localPlayer;

    /// <summary>
    /// Prints the text to the console and ignores the type, where the game's Player.Message shows
    /// it on the HUD.
    /// </summary>
    public void Message(MessageHud.MessageType type, string text) => System.Console.WriteLine(text);
}

public class MessageHud
{
    public enum MessageType { Center }
}

public class RuneStone : MonoBehaviour
{
    public string GetHoverText() => "Runestone\n[E] Read";

    public bool Interact(Humanoid character, bool hold, bool alt)
    {
        if (hold) return false;
        (character as Player)?.Message(MessageHud.MessageType.Center, "The runes tell an old tale.");
        return true;
    }
}

public class ZNet : MonoBehaviour
{
    public static ZNet instance;
    public bool m_adminOrHost;

    public bool LocalPlayerIsAdminOrHost() => m_adminOrHost;
}

public class ZNetView : MonoBehaviour
{
    public object m_zdo;
    public bool m_owned;

    public bool IsValid() => m_zdo != null;

    public void ClaimOwnership() => m_owned = true;
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;

    public new void Destroy(GameObject gameObject)
    {
        gameObject.GetComponent<ZNetView>().m_zdo = null;
        Object.Destroy(gameObject);
    }
}

// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, presence and
// marketplace), which MonoGame does not have. It holds only what the game calls: signing in gives a
// local profile at once (no guide is shown), and the game stays in trial mode, as it is unpaid here;
// only a test may turn trial mode off, through Guide.SimulateTrialMode.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    // The game only casts numbers to it (38, 46).
    public enum GamerPresenceMode
    {
    }

    public class GamerPresence
    {
        public GamerPresenceMode PresenceMode { get; set; }
    }

    public class GamerPrivileges
    {
        // The local profile may open the marketplace (which sells nothing here).
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        public static readonly SignedInGamerCollection SignedInGamers = new SignedInGamerCollection();
    }

    public class SignedInGamer : Gamer
    {
        // Nothing here signs a gamer out, so nothing raises it.
#pragma warning disable 0067
        public static event EventHandler<SignedOutEventArgs> SignedOut;
#pragma warning restore 0067

        public GamerPresence Presence = new GamerPresence();
        public GamerPrivileges Privileges = new GamerPrivileges();

        internal SignedInGamer()
        {
        }
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamer[] gamers = new SignedInGamer[4];

        // null while no profile is signed in for that player
        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedOutEventArgs(SignedInGamer gamer)
        {
            Gamer = gamer;
        }

        public SignedInGamer Gamer { get; private set; }
    }

    public static class Guide
    {
        // The game is unpaid here. Only a test sets this to false.
        public static bool SimulateTrialMode = true;

        public static bool IsTrialMode { get { return SimulateTrialMode; } }

        // No guide is ever shown.
        public static bool IsVisible { get { return false; } }

        // Signs a local profile in at once for each pane's player (PlayerIndex.One for one pane).
        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            for (int i = 0; i < paneCount; i++)
            {
                if (Gamer.SignedInGamers.gamers[i] == null)
                    Gamer.SignedInGamers.gamers[i] = new SignedInGamer();
            }
        }

        // There is no marketplace: nothing is bought and trial mode stays on.
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}

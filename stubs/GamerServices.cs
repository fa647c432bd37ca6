// Stand-in for Microsoft.Xna.Framework.GamerServices (XNA 3.1): the console's sign-in and store
// services are not rebuilt. Nobody is signed in and the store answers unpaid: IsTrialMode stays
// true. Only a test's own call may set it or sign a gamer in (the setters are internal).
using System.Linq;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game _game) : base(_game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get; internal set; }
    }

    public class SignedInGamer
    {
        public bool IsSignedInToLive { get; internal set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        internal SignedInGamer[] Gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex _index]
        {
            get { return Gamers[(int)_index]; }
        }

        public int Count
        {
            get { return Gamers.Count(g => g != null); }
        }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public static class Guide
    {
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// The store is not rebuilt: nothing is bought, so the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex _player)
        {
        }
    }
}

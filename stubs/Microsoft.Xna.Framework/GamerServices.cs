// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.GamerServices): the Guide shows nothing and the
// game stays in trial mode unless a test changes that through the internal members. A gamer who may buy content
// is signed in on the pad that XNA_SIGNED_IN names (One to Four); unset, nobody is.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum NotificationPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public static class Guide
    {
        static bool trialMode = true;
        static bool marketplaceNoted;

        /// <summary>
        /// True while the game is unpaid or SimulateTrialMode is set; only tests can set it.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return trialMode || SimulateTrialMode; }
            internal set { trialMode = value; }
        }

        public static bool SimulateTrialMode { get; set; }
        public static bool IsVisible { get; private set; }
        public static NotificationPosition NotificationPosition { get; set; }

        /// <summary>
        /// Opens the Guide and buys nothing, saying so on standard error; GamerServicesComponent closes it on its
        /// second Update after this.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.Error.WriteLine("marketplace: opened for pad " + player + "; nothing was bought");
            IsVisible = true;
            marketplaceNoted = false;
        }

        /// <summary>
        /// Completes at once; there is no selector to show.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            IAsyncResult result = new CompletedResult(state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        /// <summary>
        /// The device rooted at XNA_STORAGE_ROOT (the working directory when unset), or null when that folder
        /// does not exist, as when the player cancels.
        /// </summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            string root = Path.GetFullPath(Environment.GetEnvironmentVariable("XNA_STORAGE_ROOT") ?? ".");
            return Directory.Exists(root) ? new StorageDevice(root) : null;
        }

        internal static void Pump()
        {
            if (IsVisible && marketplaceNoted)
            {
                IsVisible = false;
            }
            marketplaceNoted = IsVisible;
        }

        class CompletedResult : IAsyncResult
        {
            internal CompletedResult(object state)
            {
                AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    /// <summary>
    /// Pumps the Guide each Update.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.Pump();
        }
    }

    public class GamerPrivileges
    {
        internal GamerPrivileges(bool allowPurchaseContent)
        {
            AllowPurchaseContent = allowPurchaseContent;
        }

        public bool AllowPurchaseContent { get; private set; }
    }

    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }
    }

    public class SignedInGamer : Gamer
    {
        internal SignedInGamer(PlayerIndex playerIndex, bool allowPurchaseContent)
        {
            PlayerIndex = playerIndex;
            Privileges = new GamerPrivileges(allowPurchaseContent);
        }

        public PlayerIndex PlayerIndex { get; private set; }
        public GamerPrivileges Privileges { get; private set; }
    }

    /// <summary>
    /// Holds the gamer signed in on the pad that XNA_SIGNED_IN names, or nobody.
    /// </summary>
    public class SignedInGamerCollection : ReadOnlyCollection<SignedInGamer>
    {
        internal SignedInGamerCollection() : base(new List<SignedInGamer>())
        {
            string pad = Environment.GetEnvironmentVariable("XNA_SIGNED_IN");
            if (pad != null && Enum.IsDefined(typeof(PlayerIndex), pad))
            {
                Items.Add(new SignedInGamer(Enum.Parse<PlayerIndex>(pad), true));
            }
        }

        /// <summary>
        /// The gamer signed in on that pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                foreach (SignedInGamer gamer in this)
                {
                    if (gamer.PlayerIndex == index)
                    {
                        return gamer;
                    }
                }
                return null;
            }
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static GameStateManagement.Tests.GameRunner;

namespace GameStateManagement.Tests
{
    public class PurchaseTests
    {
        static readonly string[] BuyText = { "Buy the full version", "Test storage devices under 10 GB", "A: Buy    B: Back" };

        [Fact]
        public void PurchaseWithNobodySignedInSaysTheProfileCannotBuy()
        {
            List<List<string>> frames = Frames(Run(Steps(8, "DPadUp", "DPadUp", "A", "", "", "A", "", "")));

            int i = FindFrame(frames, 0, "Sorry, this controller's profile", "cannot purchase content");
            i = FindFrame(frames, i + 1, ScreenTests.MainMenu.Append("Test small storage devices!").Append("!cannot purchase content").ToArray());
        }

        [Fact]
        public void BuyScreenSendsASignedInGamerToTheMarketplace()
        {
            // Nobody signed in: A gives the box, and B closes the buy screen.
            List<List<string>> frames = Frames(Run(Steps(8, "Back", "", "", "A", "", "", "A", "", "", "B", "", "")));
            int i = FindFrame(frames, 0, BuyText);
            i = FindFrame(frames, i + 1, BuyText.Append("cannot purchase content").ToArray());
            i = FindFrame(frames, i + 1, BuyText.Append("!cannot purchase content").ToArray());
            i = FindFrame(frames, i + 1, "Exit To Dashboard", "!Buy the full version");

            // A gamer who may buy, signed in on pad One: Purchase Full Version and each A on the buy
            // screen open the marketplace, which closes unpaid; the buy screen then waits for another
            // press, and B closes it.
            int exitCode;
            string errors;
            frames = Frames(Run(Steps(8, "DPadUp", "DPadUp", "A", "", "", "Back", "", "", "A", "", "", "A", "", "", "B", "", ""),
                out exitCode, out errors, new Dictionary<string, string> { { "XNA_SIGNED_IN", "One" } }));
            Assert.Equal(0, exitCode);
            Assert.Equal(3, errors.Split('\n').Count(line => line == "marketplace: opened for pad One; nothing was bought"));
            i = FindFrame(frames, 0, ScreenTests.MainMenu.Append("Test small storage devices!").ToArray());
            i = FindFrame(frames, i + 1, BuyText);
            i = FindFrame(frames, i + 1, "Exit To Dashboard", "!Buy the full version");
            Assert.DoesNotContain(frames, frame => Holds(frame, "cannot purchase content"));
        }

        /// <summary>
        /// Ends trial mode once the main menu shows the third entry selected.
        /// </summary>
        class TrialEndsAtInputDevices : StringWriter
        {
            public override void Flush()
            {
                if (ToString().Contains("View details on input devices"))
                    Guide.IsTrialMode = false;
            }
        }

        [Fact]
        public void EndOfTrialDropsThePurchaseEntry()
        {
            try
            {
                List<List<string>> frames = Frames(RunHere(Steps(8, "DPadDown", "DPadDown", "", "", ""), new TrialEndsAtInputDevices()));

                int i = FindFrame(frames, 0, ScreenTests.MainMenu.Append("View details on input devices").ToArray());
                i = FindFrame(frames, i + 1, GLOBALS.szGameName, "Exit", "Test the write speed of your storage devices", "!Purchase Full Version");
            }
            finally
            {
                Guide.IsTrialMode = true;
                TrialMode.DidTrialModeChange();
            }
        }
    }
}

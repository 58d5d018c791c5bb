using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Screen that selects a storage device, runs one read or write timing test on it, then lists
    /// the speed, total size and free space. Status moves SelectingDevice → Testing →
    /// DisplayingResults. Cancelling, a failed test or the trial-mode size limit sends it to
    /// Exitting instead.
    /// </summary>
    class DeviceSpeedGameScreen : MenuScreenColumns
    {
        #region Fields

        bool m_bRead;
        Status m_Status;
        StorageDevice m_StorageDevice;
        /// <summary>
        /// Holds the handle from Guide.BeginShowStorageDeviceSelector. It is non-null only while
        /// m_bUserIsSelectingDevice is true.
        /// </summary>
        IAsyncResult m_SelectStorageResult;
        bool m_bUserIsSelectingDevice;
        FileIOTestResults m_TestResults;
        
        string szFirstMenuItemTitle, szFirstMenuItemHelpText;

        enum Status 
        {
            SelectingDevice, 
            Testing, 
            DisplayingResults, 
            Exitting
        };

        #endregion


        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public DeviceSpeedGameScreen( bool bRead ) : base( GLOBALS.szDeviceInfo, GLOBALS.fDeviceInfoMenuTitleScale, GLOBALS.DeviceInfoMenuTextScale ) 
        {
            m_bRead = bRead;
            m_bUserIsSelectingDevice = false;
            m_Status = Status.SelectingDevice;
            m_StorageDevice = null;
            m_TestResults = new FileIOTestResults();

            // The same title string is passed to AddMenuEntryStub and SetMenuEntry, so both must
            // see identical text.
            szFirstMenuItemTitle = "Device " + ( m_bRead ? "Read" : "Write") + " Speed";
            szFirstMenuItemHelpText = ( m_bRead ? "Read" : "Write") + " throughput rating";

            AddAllMenuEntries();

            SetPointer( SharedGraphics.m_ArrowCropped, 5.000f );
            
            TiledSpriteBackgroundDesc = new TiledSpriteBackgroundDesc( SharedGraphics.m_DeviceInfoBackground, GLOBALS.fDeviceInfoBackgroundSize, GLOBALS.fDeviceInfoMSBetweenBackgroundCycles );
        }
 



        /// <summary>
        /// Creates the three rows once, with no values. UpdateMenuEntries fills them in on every
        /// frame while results are shown.
        /// </summary>
        private void AddAllMenuEntries()
        {
            //===========================================================================
            // List the items that will always show up in the menu
            AddMenuEntryStub( szFirstMenuItemTitle );
            AddMenuEntryStub( "Total Bytes Available" );
            AddMenuEntryStub( "Total Bytes Remaining" );
            //===========================================================================
        }
        


        private String GetMBPerSecString()
        {
            // "F02" gives two decimals with English formatting whatever the console's locale, e.g.
            // 12.3456 → "12.35".
            return m_TestResults.MegabytesPerSec.ToString( "F02", GLOBALS.ciEnglish );
        }


        private void UpdateMenuEntries()
        {
            // Results are shown only after a valid test, so the placeholder appears only if the
            // results object is not valid.
            if ( m_TestResults.bValid )
            {
                SetMenuEntry( szFirstMenuItemTitle, szFirstMenuItemHelpText, GetMBPerSecString() );
            }
            else
            {
                SetMenuEntry( szFirstMenuItemTitle, szFirstMenuItemHelpText, "Calculating..." );
            }
                      
            //===========================================================================
            // List the items that will cycle through
            SetMenuEntry( "Total Bytes Available", "Size of your storage device", HELPER.GetStorageDeviceTotalSpace( m_StorageDevice ).ToString( "N00", GLOBALS.ciEnglish ) );
            //-----------
            SetMenuEntry( "Total Bytes Remaining", "Remaining space on your storage device", HELPER.GetStorageDeviceFreeSpace( m_StorageDevice ).ToString( "N00", GLOBALS.ciEnglish ) );
            //===========================================================================
        }
        #endregion
        
        #region Public Methods



        bool DoesStorageDeviceExist()
        {
            if ( m_StorageDevice == null ) 
                return false;

            return true;
        }



        ///Used by Storage Devices to assure that one is selected and connected
        void VerifyStorageDeviceExists()
        {
            bool bGuideIsVisible = Guide.IsVisible;

            //====================================================
            // Don't update the player state if the guide is visible since
            // it could open the storage device selector, which we don't want
            if ( !DoesStorageDeviceExist() && !bGuideIsVisible )
            {
                // If we don't have a device, see if we're already busy selecting one
                
                // If we're not selecting, start the process
                if ( !m_bUserIsSelectingDevice )
                {
                    // There is no callback, so later Update calls poll IsCompleted for the result.
                    // The flag set next stops a second selector from opening on the following
                    // frame.
                    m_SelectStorageResult = Guide.BeginShowStorageDeviceSelector( null, null );
                    m_bUserIsSelectingDevice = true;
                }
                else
                {
                    // We're selecting, see if they've selected or canceled (and the player is found)
                    if( ( m_SelectStorageResult.IsCompleted ) )
                    {
                        // EndShowStorageDeviceSelector returns null when the player cancels the
                        // selector.
                        m_StorageDevice = Guide.EndShowStorageDeviceSelector( m_SelectStorageResult );
                        if( m_StorageDevice == null)
                        {
                            // if they canceled, we're done...and we have no controller
                            m_bUserIsSelectingDevice = false;
                            m_SelectStorageResult = null;
                            m_Status = Status.Exitting;
                            ExitScreen();
                        }
                        else 
                        {
                            // In trial mode, a device smaller than
                            // GLOBALS.lTrialModeStorageLowerLimit leads to the buy screen instead
                            // of a test. ControllingPlayer must have a value here, because casting
                            // a null PlayerIndex? throws.
                            if ( TrialMode.IsTrialMode && HELPER.GetStorageDeviceTotalSpace( m_StorageDevice ) < GLOBALS.lTrialModeStorageLowerLimit )
                            {
                                // Trigger the buy now screen since there isn't enough space
                                HELPER.PostBuyScreen( ScreenManager, ( PlayerIndex ) ControllingPlayer );
                                m_Status = Status.Exitting;
                                ExitScreen();
                            }
                            else if ( !m_StorageDevice.IsConnected )
                            {
                                // m_Status stays SelectingDevice here. Because m_StorageDevice is
                                // now non-null, later calls to this method do nothing while the
                                // screen transitions out.
                                ExitScreen();
                            }// end if ( !m_StorageDevice.IsConnected )
                            else
                            {
                                // if they selected, we're done selecting and we have a controller. The Update will bring us back here until we have a valid controller..
                                m_SelectStorageResult = null;
                                m_bUserIsSelectingDevice = false;
                                
                                // Trigger the shared storage to be instantiated appropriately
                                HELPER.SetUpAbstractionFolder( m_StorageDevice );
                                
                                // The test starts on the next Update, after SetUpAbstractionFolder
                                // has run for this device.
                                m_Status = Status.Testing;                                
                            }
                        }
                    }                    
                }
            }   
            //====================================================
        }// end VerifyStorageDeviceExists()

        //-----------

        
        

        /// <summary>
        /// Pushes the DeviceInfo XML page over this screen for the same controlling player. Its
        /// only glyph is B for Back.
        /// </summary>
        void ShowHelpScreen()
        {
            HELPGLYPHS cBack = new HELPGLYPHS();
            cBack.Add( SharedGraphics.m_texButtonB, "Back" );
            //--------           
            DisplayXMLScreen InformationScreen = new DisplayXMLScreen( "Content\\XML\\DeviceInfo.XML" );
            InformationScreen.SetHelpGlyphs( cBack );

            ScreenManager.AddScreen( InformationScreen, this.ControllingPlayer );
        }  


        /// <summary>
        /// Handle input.
        /// </summary>
        public override void HandleInput( InputState input )
        {
            // Input is ignored until results are shown. Presses made during selection or testing,
            // including B, never reach base.HandleInput.
            if ( m_Status == Status.DisplayingResults )
            {
                // Look for any entries that may have been selected.
                PlayerIndex playerIndex;

                //check for new button presses
                if ( input.IsNewButtonPress( Buttons.Y, ControllingPlayer, out playerIndex ) )
                {
                    // Returns so the same press is not also passed to the base menu handling.
                    ShowHelpScreen();
                    return;
                }
            
                // [trialmode] -- show buy screen
                if ( TrialMode.IsTrialMode &&                           
                     input.IsNewButtonPress( Buttons.X, ControllingPlayer, out playerIndex ) )
                {
                    // Trigger the buy now screen
                    HELPER.PostBuyScreen( ScreenManager, playerIndex );
                    ExitScreen();
                    return;
                }                

                // Reached only when neither Y nor a trial-mode X was newly pressed. Outside trial
                // mode, X also arrives here.
                base.HandleInput( input );
            }
        }


        /// <summary>
        /// The call returns finished results, so the whole test runs inside one Update call.
        /// </summary>
        private void DoTest( SpriteBatch spriteBatch )
        {
            // Run all the read/write tests at once; the stats take a little while to appear on screen
            m_TestResults = FileTesting.DoTestReadWrite( m_StorageDevice, spriteBatch, GLOBALS.szTestFileName, GLOBALS.iTestFileCount, m_bRead );
        }// end DoTest()     






        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen )
        {
            // The base update runs first, so screen transitions advance before the test below
            // takes its time.
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
            
            switch ( m_Status )
            {
                case Status.SelectingDevice:
                    VerifyStorageDeviceExists();
                    
                    break;

                case Status.Testing:
                    // The test runs once only. Success moves Status to DisplayingResults and
                    // failure moves it to Exitting, so the test never repeats.
                    DoTest( ScreenManager.SpriteBatch );

                    // Error opening file
                    if ( !m_TestResults.bValid )
                    {
                        // Let the user know there was an error
                        int iSizeInMB = GLOBALS.iFileSize * GLOBALS.iTestFileCount / 1024 / 1024;
                        // Integer math: ten 3 MB files give 30 MB. A total under 1 MB shows as 0,
                        // and the int product overflows past 2 GB.
                        ScreenManager.AddScreen( new MessageBoxScreen( "Error: Make sure your device is connected\nand has " + iSizeInMB + "MB of space." ), null ); 
                    
                        m_Status = Status.Exitting;
                        ExitScreen();
                        // Returning skips the results box, so only the error message is shown.
                        return;
                    }

                    // Trigger the message box - display the results
                    String szWriteOrRead = m_bRead ? "read" : "write";
                    // Shows the same formatted string that the first menu row later displays.
                    ScreenManager.AddScreen( new MessageBoxScreenSpecial( eFonts.Miramonte_Bold, "Your device has a " + szWriteOrRead + " speed of ", GetMBPerSecString(), 0.30f, 0.70f ), null ); 
                    
                    m_Status = Status.DisplayingResults;

                    break;

                case Status.DisplayingResults:
                    // Refreshes all three rows on every frame while results are shown.
                    UpdateMenuEntries();

                    break;
            }

        }



        public override void DrawHelpGlyphs( SpriteBatch spriteBatch, GameTime gameTime )
        {
            // should fade with screen
            if( m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible )
                return;

            //================================================
            // Fill in the help glyphs
            HELPGLYPHS cHelpGlyphs = new HELPGLYPHS();            
            
            // Menu Actions
            if ( TrialMode.IsTrialMode )
                cHelpGlyphs.Add( SharedGraphics.m_texButtonX, "Buy" );            
            
            cHelpGlyphs.Add( SharedGraphics.m_texButtonY, "More Info");
            cHelpGlyphs.Add( SharedGraphics.m_texButtonB, "Exit" );
            cHelpGlyphs.vStartPositionAdjustment = new Vector2( 0.0f, -6.00f );
            // Draw the glyphs
            //------------------------------------------------
            HELPER.DrawHelpGlyphs( spriteBatch, cHelpGlyphs, GetAlphaAsFloat() );
            //================================================
        }

        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            // Make the background black
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            ScreenManager.FadeBackBufferToBlack( TransitionAlpha );
            
            // Don't draw the menu while selecting a device or testing
            if ( m_Status == Status.SelectingDevice || m_Status == Status.Testing )
                return;                    
                           
            // Display the messages
            base.Draw( gameTime );            
        }

        #endregion
    }
}

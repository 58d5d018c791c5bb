#region Using Statements

using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

#endregion

namespace GameStateManagement
{
    /// <summary>
    /// Helper for reading input from keyboard and gamepad. This class tracks both
    /// the current and previous state of the input devices, and implements query
    /// properties for high level input actions such as "move up through the menu"
    /// or "pause the game".
    /// </summary>
    public class InputState
    {   
        #region Fields
        // increasing the delay makes holding a dpad button less sensitive by requiring (a greater) duration as being held
        // increasing the repeat frequency makes it more sensitive by requiring (less) duration between simulated keypresses
        double fDelayLR                 = GLOBALS.fDefaultMenuDelayLR;
        /// <summary>
        /// fDelayLR is compared with milliseconds of hold time. iAutoRepeatFrequency counts Update
        /// calls.
        /// </summary>
        int  iAutoRepeatFrequency       = GLOBALS.iDefaultAutoRepeatFrequency;

        //  used in ui selection held down methods
        public const int MaxInputs = 4;

        /// <summary>
        /// Every per-player array has MaxInputs slots and is indexed by (int)PlayerIndex, 0 to 3.
        /// </summary>
        public readonly KeyboardState[] CurrentKeyboardStates;
        public readonly GamePadState[] CurrentGamePadStates;

        public readonly KeyboardState[] LastKeyboardStates;
        public readonly GamePadState[] LastGamePadStates;

        /// <summary>
        /// Latches true on the first connection and is never cleared here. A false slot was never
        /// seen connected; a true slot that is now disconnected was unplugged.
        /// </summary>
        public readonly bool[]         GamePadWasConnected;

        /// <summary>
        /// Buttons in this list report no new press for any player until EnableButtons clears it.
        /// Key presses are not affected. Duplicate entries are allowed, and Clear removes them all.
        /// </summary>
        ArrayList ButtonsToIgnore;

        /// <summary>
        /// Per player, the time each direction was last seen released. While the direction is held,
        /// the gap from this stamp is the hold duration.
        /// </summary>
        DateTime[] dtLastDPadLeftHeld;
        DateTime[] dtLastDPadRightHeld;
        DateTime[] dtLastLStickLeftHeld;
        DateTime[] dtLastLStickRightHeld;
        /// <summary>
        /// Set once a direction has been held longer than fDelayLR, and cleared as soon as it is
        /// released.
        /// </summary>
        public bool[] bDPadLeftHeld;
        public bool[] bDPadRightHeld, bLStickLeftHeld, bLStickRightHeld;
        /// <summary>
        /// Counts Update calls. Auto-repeat fires only on calls where it is a multiple of
        /// iAutoRepeatFrequency.
        /// </summary>
        int iUpdateCounter;

        #endregion

        #region Initialization




        /// <summary>
        /// Constructs a new input state.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates   = new KeyboardState[MaxInputs];
            CurrentGamePadStates    = new GamePadState[MaxInputs];

            LastKeyboardStates      = new KeyboardState[MaxInputs];
            LastGamePadStates       = new GamePadState[MaxInputs];

            GamePadWasConnected     = new bool[MaxInputs];

            bDPadLeftHeld           = new bool[MaxInputs];
            bDPadRightHeld          = new bool[MaxInputs];
            bLStickLeftHeld         = new bool[MaxInputs];
            bLStickRightHeld        = new bool[MaxInputs];

            dtLastDPadLeftHeld      = new DateTime[MaxInputs];
            dtLastDPadRightHeld     = new DateTime[MaxInputs];
            dtLastLStickLeftHeld    = new DateTime[MaxInputs];
            dtLastLStickRightHeld   = new DateTime[MaxInputs];
                                
            ButtonsToIgnore         = new ArrayList(32);

            for ( int iCount = 0; iCount < MaxInputs; iCount++ )
            {
                // Stamps start at construction, so the first hold is measured from now rather than
                // from a default DateTime.
                dtLastDPadLeftHeld[iCount] = dtLastDPadRightHeld[iCount] = DateTime.Now;
                dtLastLStickLeftHeld[iCount] = dtLastLStickRightHeld[iCount] = DateTime.Now;
            }

        }


        #endregion
        

        #region Public Methods

        public void SetDelay( double d ) { fDelayLR = d; }
        /// <summary>
        /// Must not be zero, because IsNewButtonPress takes iUpdateCounter modulo this value and
        /// zero throws DivideByZeroException.
        /// </summary>
        public void SetAutoRepeatFrequency( int i ) { iAutoRepeatFrequency = i; }



        /// <summary>
        /// The same rule applies to all four directions. While a direction is down, its held flag
        /// turns on once the time since its last release passes fDelayLR. On release, the stamp
        /// resets to now and the flag clears. Example: with fDelayLR 500, the flag is set on the
        /// first Update more than 500 ms after the press.
        /// </summary>
        public void UpdateProcessHolds()
        {
            for ( int iCount = 0; iCount < MaxInputs; iCount++ )
            {
                // Dpad Left
                if ( HELPER.IsButtonDown( ref CurrentGamePadStates[iCount], Buttons.DPadLeft ) )
                {
                    TimeSpan tDiff = DateTime.Now - dtLastDPadLeftHeld[iCount];
                    if ( tDiff.TotalMilliseconds > fDelayLR )
                        bDPadLeftHeld[iCount] = true;
                }
                else
                {
                    dtLastDPadLeftHeld[iCount] = DateTime.Now;
                    bDPadLeftHeld[iCount] = false;
                }

                
                // Dpad Right
                if ( HELPER.IsButtonDown( ref CurrentGamePadStates[iCount], Buttons.DPadRight ) )
                {
                    TimeSpan tDiff = DateTime.Now - dtLastDPadRightHeld[iCount];
                    if ( tDiff.TotalMilliseconds > fDelayLR )
                        bDPadRightHeld[iCount] = true;
                }
                else
                {
                    dtLastDPadRightHeld[iCount] = DateTime.Now;
                    bDPadRightHeld[iCount] = false;
                }

                // LStick Left
                if ( HELPER.IsButtonDown( ref CurrentGamePadStates[iCount], Buttons.LeftThumbstickLeft ) )
                {
                    TimeSpan tDiff = DateTime.Now - dtLastLStickLeftHeld[iCount];
                    if ( tDiff.TotalMilliseconds > fDelayLR )
                        bLStickLeftHeld[iCount] = true;
                }
                else
                {
                    dtLastLStickLeftHeld[iCount] = DateTime.Now;
                    bLStickLeftHeld[iCount] = false;
                }

                // LStick Right
                if ( HELPER.IsButtonDown( ref CurrentGamePadStates[iCount], Buttons.LeftThumbstickRight ) )
                {
                    TimeSpan tDiff = DateTime.Now - dtLastLStickRightHeld[iCount];
                    if ( tDiff.TotalMilliseconds > fDelayLR )
                        bLStickRightHeld[iCount] = true;
                }
                else
                {
                    dtLastLStickRightHeld[iCount] = DateTime.Now;
                    bLStickRightHeld[iCount] = false;
                }

                
            }

            
       }


        /// <summary>
        /// Reads the latest state of the keyboard and gamepad.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i]  = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = Keyboard.GetState((PlayerIndex)i);
                CurrentGamePadStates[i]  = GamePad.GetState((PlayerIndex)i);

                // Keep track of whether a gamepad has ever been
                // connected, so we can detect if it is unplugged.
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }


            // Must run after the current states are read, because hold detection uses this frame's
            // CurrentGamePadStates.
            this.UpdateProcessHolds();
            iUpdateCounter++;
        }
        
        //-----------
        
        public void IgnoreButton( Buttons b )
        {
            ButtonsToIgnore.Add( b );
        }
        public void EnableButtons()
        {
            ButtonsToIgnore.Clear();
        }
        bool IsButtonIgnored( Buttons b )
        {
            if ( ButtonsToIgnore.Contains( b ) )
                return true;
            return false;
        }

        /// <summary>
        /// Helper for checking if a key was newly pressed during this update.
        /// If controllingPlayer is null, then look for any player, otherwise
        /// look only at that specific player.
        /// </summary>
        public bool IsNewKeyPress(Keys key, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // With no controlling player, each player is tried in turn and playerIndex reports the
            // first match. If none match, playerIndex ends as PlayerIndex.Four.
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;

                // A new press means down on this update and up on the previous one, so a held key
                // reports true only once.
                return (CurrentKeyboardStates[i].IsKeyDown(key) &&
                        LastKeyboardStates[i].IsKeyUp(key));
            }
            else
            {
                // Accept input from any player.
                return (IsNewKeyPress(key, PlayerIndex.One, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Two, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Three, out playerIndex) ||
                        IsNewKeyPress(key, PlayerIndex.Four, out playerIndex));
            }
        }

        /// <summary>
        /// Helper for checking if a button was newly pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // Read input from the specified player.
                playerIndex = controllingPlayer.Value;
                int i = (int)playerIndex;

                // Check to see if the button is ignored
                if ( IsButtonIgnored( button ) )
                    return false;

                // Only the four left/right directions repeat, and only on every
                // iAutoRepeatFrequency-th update after the hold delay. Example: a frequency of 4
                // at 60 Update calls a second gives about 15 repeats a second.
                if ( iUpdateCounter % iAutoRepeatFrequency == 0 )
                {
                    // Check for button to be held Left Dpad
                    if ( ( button == Buttons.DPadLeft )         &&  
                         bDPadLeftHeld[i] )
                         return true;

                    if ( ( button == Buttons.DPadRight )        &&  
                        bDPadRightHeld[i] )
                        return true;

                    if ( ( button == Buttons.LeftThumbstickLeft ) &&  
                         bLStickLeftHeld[i] )
                        return true;

                    if ( ( button == Buttons.LeftThumbstickRight ) && 
                         bLStickRightHeld[i] )
                        return true;
                }

                //-----------
                // Check for normal single press

                bool bDownNow               = HELPER.IsButtonDown(ref CurrentGamePadStates[i], button );
                // The single-press rule is down now and up on the previous update, the same as for
                // keys.
                bool bUpLastUpdate          = HELPER.IsButtonUp(ref LastGamePadStates[i], button );
               
                return ( bDownNow && bUpLastUpdate );
            }
            else
            {
                // Accept input from any player.
                return (IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                        IsNewButtonPress(button, PlayerIndex.Four, out playerIndex));
            }
        }

        //-----------
        
        /// <summary>
        /// Helper for checking if a menu select key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsMenuSelect(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Keys are checked before buttons, so when several inputs fire, playerIndex comes from
            // the first one that matched.
            return IsNewKeyPress(Keys.Space, controllingPlayer, out playerIndex) ||
                   IsNewKeyPress(Keys.Enter, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.A, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Helper for checking if a menu cancel key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player. When a button press
        /// is detected, the output playerIndex reports which player pressed it.
        /// </summary>
        public bool IsMenuCancel(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Escape and Back are also pause inputs in IsPauseGame, so one press satisfies both
            // checks.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.B, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex);
        }
        /// <summary>
        /// Helper for checking if a menu up key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuUp(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            return IsNewKeyPress(Keys.Up, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadUp, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex);
        }

        /// <summary>
        /// Reads the same input as IsMenuLeftTrigger.
        /// </summary>
        public bool IsMenuUpBig( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.LeftTrigger, controllingPlayer, out playerIndex );
        }

        public bool IsMenuDown(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;
            return IsNewKeyPress(Keys.Down, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadDown, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex);
        }

        public bool IsMenuDownBig( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.RightTrigger, controllingPlayer, out playerIndex );
        }


        /// <summary>
        /// Helper for checking if a menu left key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuLeft(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            // Only DPadLeft and LeftThumbstickLeft auto-repeat. The Left key and
            // RightThumbstickLeft report single presses only.
            return IsNewKeyPress(Keys.Left, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.RightThumbstickLeft, controllingPlayer, out playerIndex);
        }


        /// <summary>
        /// Helper for checking if a menu right key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read input for.
        /// If this is null, it will accept input from any player.
        /// </summary>
        public bool IsMenuRight(PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            return IsNewKeyPress(Keys.Right, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.DPadRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.RightThumbstickRight, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex);
        }

        public bool IsMenuLeftShoulder( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.LeftShoulder, controllingPlayer, out playerIndex );
        }
        public bool IsMenuRightShoulder( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.RightShoulder, controllingPlayer, out playerIndex );
        }

        public bool IsMenuLeftTrigger( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.LeftTrigger, controllingPlayer, out playerIndex );
        }
        public bool IsMenuRightTrigger( PlayerIndex? controllingPlayer )
        {
            PlayerIndex playerIndex;
            return IsNewButtonPress( Buttons.RightTrigger, controllingPlayer, out playerIndex );
        }


        /// <summary>
        /// Helper for checking if a pause the game key or button was pressed during this update.
        /// The controllingPlayer parameter specifies which player to read
        /// input for. If this is null, it will accept input from any player.
        /// </summary>
        public bool IsPauseGame(PlayerIndex? controllingPlayer)
        {
            PlayerIndex playerIndex;

            // Start also counts as menu select, so one Start press satisfies both checks.
            return IsNewKeyPress(Keys.Escape, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Back, controllingPlayer, out playerIndex) ||
                   IsNewButtonPress(Buttons.Start, controllingPlayer, out playerIndex);
        }

        #endregion
    }
}

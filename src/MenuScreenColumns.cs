/*
 * Provides a base for scrollable menu screens made of column entries. It keeps a list of entries,
 * the index of the selected one and a window of visible rows starting at a scroll offset.
 * HandleInput moves the selection, wrapping on single steps and clamping on page steps, then
 * re-fits the window and routes select, left/right, shoulder, trigger and cancel input to virtual
 * handlers that forward to the selected entry. Update advances the visibility state and tells each
 * entry whether it is selected. Draw then renders the visible rows, an optional pointer sprite,
 * scroll arrows and the shadowed title inside a single sprite batch that is opened by the items
 * pass and closed by the title pass.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    abstract class MenuScreenColumns : GameScreen
    {
        #region Fields

        /// <summary>
        /// Entries in display order; positions in this list are the indices used by selectedEntry,
        /// the scroll offset and the draw range.
        /// </summary>
        protected List<MenuEntryColumns> menuEntries = new List<MenuEntryColumns>();

        /// <summary>
        /// With a non-empty list HandleInput keeps this within 0..Count-1; on an empty list a move
        /// up sets it to Count-1, which is -1, and the handlers then return early on the Count
        /// check.
        /// </summary>
        protected int selectedEntry = 0;

        /// <summary>
        /// Number of rows drawn at once, and also the step size for the big up and down moves.
        /// </summary>
        private int iScrollWindow = GLOBALS.iDefaultScrollWindowSize;
        /// <summary>
        /// Index of the first visible row; only AdjustScrollWindow changes it.
        /// </summary>
        private int iScrollAmount = 0;
        
        /// <summary>
        /// Its state, when Invisible, blocks both input and drawing, and its fMenuAlpha multiplies
        /// the transition alpha of the entries.
        /// </summary>
        protected MENUVISIBILITYSTATE m_MenuVisibilityState = new MENUVISIBILITYSTATE(5000, 2000);

        private float m_fMenuEntryScale;
        private float m_fMenuTitleScale;

        /// <summary>
        /// When set, the selected row is marked by this sprite instead of the selected colour and
        /// animation.
        /// </summary>
        protected Texture2D m_Pointer;
        protected float m_fPointerSize;

        protected IList<MenuEntryColumns> MenuEntries
        {
            get { return menuEntries; }
        }

        protected int ScrollWindow
        {
            get { return iScrollWindow; }
            // Setting this does not move the scroll offset at once; the next HandleInput call
            // re-fits it through AdjustScrollWindow.
            set { iScrollWindow = value; }
        }

        protected bool AutoFadeOut
        {
            set
            {                
                // Forwards to the visibility state, which stores the flag.
                m_MenuVisibilityState.AutoFadeOut = value;
            }
            get
            {
                return m_MenuVisibilityState.AutoFadeOut;
            }

        }


        /// <summary>
        /// Drawn centred near the top of the safe area, with a shadow.
        /// </summary>
        private string menuTitle;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreenColumns(string p_menuTitle, float p_fMenuTitleScale, float p_fMenuEntryScale)            
        {
                       
            this.menuTitle = p_menuTitle;
            m_fMenuEntryScale = p_fMenuEntryScale;
            m_fMenuTitleScale = p_fMenuTitleScale;
           
                        
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            
        }

        /// <summary>
        /// Passing null turns pointer mode off, which restores selected colours and row animation.
        /// </summary>
        public void SetPointer(Texture2D p_Pointer, float p_fPointerSize)
        {
            m_Pointer = p_Pointer;
            m_fPointerSize = p_fPointerSize;
        }

        /// <summary>
        /// Shifts the window only as far as needed to show the selected row. With a window of 5, an
        /// offset of 0 and row 7 selected, 7 &gt;= 0 + 5, so the offset becomes 7 - 5 + 1 = 3 and
        /// rows 3..7 show; selecting row 2 afterwards sets the offset to 2.
        /// </summary>
        private void AdjustScrollWindow()
        {
           
            if (selectedEntry < iScrollAmount)
            {
                iScrollAmount = selectedEntry;
            }

            if (selectedEntry >= iScrollAmount + iScrollWindow)
            {
                iScrollAmount = selectedEntry - iScrollWindow + 1;
            }
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // While invisible, every input is ignored, including cancel.
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
            {
                return;
            }

            // A single step wraps around, so moving up from row 0 selects the last row.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                if (selectedEntry < 0)
                {
                    selectedEntry = menuEntries.Count - 1;
                }                    
            }


            // A page step clamps instead of wrapping: with a window of 5, row 3 minus 5 gives -2,
            // which becomes row 0.
            if (input.IsMenuUpBig(ControllingPlayer))
            {
                selectedEntry -= iScrollWindow;
                if (selectedEntry < 0)
                {
                    selectedEntry = 0;
                }
            }


            if (input.IsMenuDown(ControllingPlayer))
            {


                selectedEntry++;


                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = 0;
                }
            }


            // Clamps to the last row, so a page down near the end stops there instead of wrapping.
            if (input.IsMenuDownBig(ControllingPlayer))
            {
                selectedEntry += iScrollWindow;
                if (selectedEntry >= menuEntries.Count)
                {
                    selectedEntry = menuEntries.Count - 1;
                }
            }

            // The move cue plays whenever a move input arrives, even if the clamped selection did
            // not change.
            if ((input.IsMenuUp(ControllingPlayer) ||
                 input.IsMenuUpBig(ControllingPlayer) ||
                 input.IsMenuDown(ControllingPlayer) ||
                 input.IsMenuDownBig(ControllingPlayer)))
            {



                bool bPlaySound = true;

                // No cue when the first entry's text matches "Dummy" or is empty according to
                // HELPER.StringsAreIdenticalI, or when there are fewer than two entries.
                if(menuEntries.Count > 0 && HELPER.StringsAreIdenticalI(menuEntries[0].Text,"Dummy"))
                {
                    bPlaySound = false;
                }

                if(menuEntries.Count > 0 && HELPER.StringsAreIdenticalI(menuEntries[0].Text,""))
                {
                    bPlaySound = false;
                }

                if(menuEntries.Count < 2)
                {
                    bPlaySound = false;
                }



                if(bPlaySound == true)
                {
                    SharedSounds.PlayCue("MenuMove");
                }                
            }


            // Runs on every call that gets past the visibility check, not only after moves, so a
            // changed ScrollWindow is also applied here.
            AdjustScrollWindow();
            PlayerIndex playerIndex;

            // At most one action is taken per call, tested in this order, so select takes
            // precedence over the value changes and cancel runs only if none of the others fired.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
                return;
            }

            if (input.IsMenuRight(ControllingPlayer, out playerIndex))
            {
                OnSmallIncreaseEntry(selectedEntry, playerIndex);
                return;
            }
         
         
            if (input.IsMenuLeft(ControllingPlayer, out playerIndex))
            {
                OnSmallDecreaseEntry(selectedEntry, playerIndex);
                return;
            }

            // These four checks take no out parameter, so they pass on the playerIndex last
            // written by the IsMenuLeft check above.
            if (input.IsMenuRightShoulder(ControllingPlayer))
            {
                OnLargeIncreaseEntry(selectedEntry, playerIndex);
                return;
            }

            if (input.IsMenuLeftShoulder(ControllingPlayer))
            {
                OnLargeDecreaseEntry(selectedEntry, playerIndex);
                return;
            }

            if (input.IsMenuRightTrigger(ControllingPlayer))
            {
                OnHugeIncreaseEntry(selectedEntry, playerIndex);
                return;
            }

            if (input.IsMenuLeftTrigger(ControllingPlayer))
            {
                OnHugeDecreaseEntry(selectedEntry, playerIndex);
                return;
            }

            // The back cue is played here, before OnCancel, so overrides of OnCancel still get the
            // sound.
            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                SharedSounds.PlayCue("MenuBack");
                OnCancel(playerIndex); 
            }
        }

        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // The entryIndex argument is not used; the selected row is read from selectedEntry,
            // and an empty list makes the call do nothing.
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSmallIncreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            // Same pattern as OnSelectEntry: the selected entry gets the call and an empty list is
            // skipped.
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnSmallIncreaseEntry(playerIndex);
        }

        /// <summary>
        /// Handler for when the user has chosen a menu entry.
        /// </summary>
        protected virtual void OnSmallDecreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnSmallDecreaseEntry(playerIndex);
        }


        protected virtual void OnLargeIncreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnLargeIncreaseEntry(playerIndex);
        }


        protected virtual void OnLargeDecreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnLargeDecreaseEntry(playerIndex);
        }





        protected virtual void OnHugeIncreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnHugeIncreaseEntry(playerIndex);
        }


        protected virtual void OnHugeDecreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            if (menuEntries.Count == 0)
            {
                return;
            }

            menuEntries[selectedEntry].OnHugeDecreaseEntry(playerIndex);
        }
        /// <summary>
        /// Handler for when the user has cancelled the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // The default cancel closes this screen; derived screens override this to do something
            // else.
            ExitScreen();
        }


        /// <summary>
        /// Helper overload makes it easy to use OnCancel as a MenuEntry event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Matches the PlayerIndexEventArgs handler signature so it can be wired to an entry
            // event.
            OnCancel(e.PlayerIndex);
        }


        /// <summary>
        /// Creates a placeholder row with empty text, keyed by the stub text in Tag, with columns
        /// from GLOBALS.fColumnValues. SetMenuEntry later finds it by that key and fills in its
        /// text.
        /// </summary>
        protected void AddMenuEntryStub(string szText)
        {
            MenuEntryColumns entry = new MenuEntryColumns("");
            entry.Tag = szText;
            entry.AddColumns(GLOBALS.fColumnValues);
            MenuEntries.Add(entry);

        }

        protected void SetMenuEntry(string szTitleStub, string szHelpText, string szValue)
        {
            foreach (MenuEntryColumns entry in MenuEntries)
            {                
               
                // Every entry whose Tag equals the stub is updated, and none changes if there is
                // no match. For example "Speed" with value "Fast" gives the text "Speed\tFast".
                if((entry.Tag as string) == szTitleStub)
                {
                    entry.Text = szTitleStub + "\t" + szValue;
                    entry.HelpText = szHelpText;
                }
            }
        }
        #endregion

        /// <summary>
        /// Updates the menu.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);



            // The visibility state is advanced once per frame, before the entries read its values
            // during drawing.
            m_MenuVisibilityState.Update();



            // Update each nested MenuEntry object.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // No entry is treated as selected while the screen is inactive.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(isSelected, gameTime);
            }
        }

        #region Draw



        /// <summary>
        /// Transition alpha scaled by the visibility alpha.
        /// </summary>
        protected float GetAlphaAsFloat()
        {
            float fAlpha = TransitionAlpha;
            fAlpha *= m_MenuVisibilityState.GetInfo().fMenuAlpha;
            return fAlpha;
        }

        protected Byte GetAlphaAsByte()
        {
            float fAlpha = TransitionAlpha;
            fAlpha *= m_MenuVisibilityState.GetInfo().fMenuAlpha;

            // The same product as GetAlphaAsFloat with the fraction dropped by the cast; for
            // example 200 × 0.33 gives 66.
            return (Byte)fAlpha;
        }

        private void DrawMenuItems(GameTime gameTime, eFontJustification just, float fHeightOfTitleFont, float transitionOffset, SpriteBatch spriteBatch)
        {
           

            float fpos_x = 0.0f;
            float fpos_y = 0.0f;
        
            // Left-justified rows start at the left edge of the safe area, which is half the
            // logical width scaled by fSafeAreaPercentage to the left of the centre at 0.
            if(just == eFontJustification.Left)
            {                
                fpos_x = -ScreenMath.m_vLogicalScreenDims.X / 2.0f * GLOBALS.fSafeAreaPercentage;
            }            
            else
            {                
                fpos_x = 0.0f;
            }

            if (menuEntries.Count > 0)
            {
                // Calculate FontHeight in logical Size
                int iNumEntriesToShow = HELPER.Min(iScrollWindow, menuEntries.Count );

                // Centres the visible block vertically. With 5 rows shown this gives 2, so the
                // first row sits 2 row steps above 0 and the middle row lands on 0. One row step
                // is fExtraMenuSpaceFactor line heights, using entry 0's height.
                float fHalfScrollIndex = (float)iNumEntriesToShow / 2.0f - 0.5f;

                fpos_y = GLOBALS.fExtraMenuSpaceFactor * ScreenMath.ScreenToLogicalSize(menuEntries[0].GetHeight()) * fHalfScrollIndex * -1;
            }

            Vector2 position = new Vector2(fpos_x, fpos_y);


            // On the way in, rows slide in from up to 64 units left; in every other state they
            // slide up to 128 units right, both scaled by transitionOffset.
            if (ScreenState == ScreenState.TransitionOn)
            {
                position.X -= transitionOffset * 64.0f;
            }
            else
            {
                // We are walking out...                
                position.X += transitionOffset * 128.0f;
            }

            Vector2 smallPosition = position;

            // The batch begun here is ended in DrawMenuTitle, so the items must be drawn before
            // the title.
            spriteBatch.Begin();

            int i_start, i_end;

            // Draws every row when they all fit; otherwise only the window. With 12 entries, a
            // window of 5 and an offset of 3, rows 3..7 are drawn.
            if (menuEntries.Count <= iScrollWindow)
            {
                i_start = 0;
                i_end = menuEntries.Count - 1;               
            }            
            else
            {
                i_start = iScrollAmount;
                i_end = iScrollAmount + iScrollWindow -1;
            }
            

            for (int i = i_start; i <= i_end; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);


                Color color;
                // In pointer mode every row uses the unselected colour, because the pointer marks
                // the selection.
                if (m_Pointer != null)
                {
                    color = GLOBALS.FontColorMenuEntryUnselected;
                }
                else
                {
                    color = isSelected ? GLOBALS.FontColorMenuEntrySelected : GLOBALS.FontColorMenuEntryUnselected;
                }

                

                bool shouldAnimate = (m_Pointer == null);

                menuEntry.SetScale(m_fMenuEntryScale);
                menuEntry.Draw(ScreenManager, smallPosition, color,
                               TransitionAlpha,
                               m_MenuVisibilityState.GetInfo().fMenuAlpha, just, isSelected, shouldAnimate, gameTime);


                if ( isSelected && m_Pointer != null )
                {

                    // The pointer sits half its size left of the row start and half a row height
                    // below the row's y.
                    float fXPos = smallPosition.X - m_fPointerSize / 2.0f;
                    float fYPos = smallPosition.Y + ScreenMath.ScreenToLogicalSize(menuEntry.GetHeight())/2.0f;

                    
                    Vector2 vPos = new Vector2(fXPos,fYPos);
                    
                    HELPER.DrawSprite(spriteBatch, m_Pointer, m_fPointerSize, vPos, 0.0f,
                                          SpriteEffects.None, Color.White);
                }


                // The same step as the one used for the centring above.
                smallPosition.Y += GLOBALS.fExtraMenuSpaceFactor * ScreenMath.ScreenToLogicalSize(menuEntry.GetHeight());
            }


            // Show Scroll Arrows
            if (menuEntries.Count > 0)
            {
                float fTriangleSize = 10.0f;
                float lineHeight = ScreenMath.ScreenToLogicalSize(menuEntries[0].GetHeight());

                // The up arrow appears when rows are hidden above, half a row step above where the
                // block starts.
                if (iScrollAmount > 0)
                {
                   
                    Vector2 vFirstArrowPos = new Vector2(position.X + fTriangleSize/2, position.Y - lineHeight / 2.0f * GLOBALS.fExtraMenuSpaceFactor);                    
                    HELPER.DrawSprite(spriteBatch, SharedGraphics.m_TriangleUp, fTriangleSize, vFirstArrowPos, 0.0f, SpriteEffects.None, Color.White);
                }

                // The down arrow appears when rows are hidden below. It is placed past the last
                // drawn row, with extra space scaled by fMenuScaleAddForSelected.
                if (i_end < (menuEntries.Count - 1))
                {
                    Vector2 vSecondArrowPos = new Vector2(position.X + fTriangleSize/2, smallPosition.Y + lineHeight / 2.0f * GLOBALS.fExtraMenuSpaceFactor*(1.0f + GLOBALS.fMenuScaleAddForSelected*2.0f));


                    HELPER.DrawSprite(spriteBatch, SharedGraphics.m_TriangleDown, fTriangleSize, vSecondArrowPos, 0.0f, SpriteEffects.None, Color.White);
                }
                
                
            }


            }

        private void DrawMenuTitle(SpriteBatch spriteBatch, float fHeightOfTitleFont, float transitionOffset)
        {
           

            float fpos_x = 0.0f;
            // The title is centred horizontally, with its centre half a title height below the top
            // of the safe area.
            float fpos_y = -ScreenMath.m_vLogicalScreenDims.Y / 2.0f * GLOBALS.fSafeAreaPercentage + fHeightOfTitleFont / 2.0f;
            

            Vector2 position = new Vector2(fpos_x, fpos_y);
            


            // The title fades with TransitionAlpha only, not with the menu visibility alpha.
            Color color = new Color(255, 255, 255, TransitionAlpha);
            Color shadowColor = new Color(0, 0, 0, TransitionAlpha);
            
            


            // Calculate animation for title
            position.Y -= transitionOffset * 10;



            // Draw shadow - FontMainMenuTitle
            Vector2 shadowPosition = position + GLOBALS.vMenuShadowOffset;

            // The shadow is drawn first so the text covers it, and both use the title scale times
            // ScaleFactorVs800.
            SharedFonts.DrawString(spriteBatch, GLOBALS.FontMainMenuTitle, menuTitle, shadowPosition, shadowColor, m_fMenuTitleScale * ScreenMath.ScaleFactorVs800(), eFontJustification.Center, false );

            // Draw the text itself.
            SharedFonts.DrawString(spriteBatch, GLOBALS.FontMainMenuTitle, menuTitle, position, color, m_fMenuTitleScale * ScreenMath.ScaleFactorVs800(), eFontJustification.Center, false);
            // This closes the batch opened in DrawMenuItems.
            spriteBatch.End();
        }



        public override void DrawHelpGlyphs(SpriteBatch spriteBatch, GameTime gameTime)          
        {
            // Do nothing in the default class - derived classes do.
            // Don't draw with same spritebatch as menu, since the textures are different sizes.
        }



        

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            

            // Both early returns come before base.Draw, so an invisible or inactive menu draws
            // nothing at all.
            if (m_MenuVisibilityState.GetState() == MenuVisibilityState.Invisible)
            {
                return;
            }

            if (!IsActive)
            {
                return;
            }
            base.Draw(gameTime);


            float fHeightOfTitleFont;
            
            // Squaring eases the slide: a transition position of 0.5 gives an offset of 0.25.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                              

            SpriteFont titleSpriteFont = SharedFonts.GetSpritefontFromEnum(GLOBALS.FontMainMenuTitle);

            // The title line spacing, at the drawn scale, converted to logical units;
            // DrawMenuTitle uses it to place the title.
            fHeightOfTitleFont = ScreenMath.ScreenToLogicalSize(titleSpriteFont.LineSpacing * m_fMenuTitleScale * ScreenMath.ScaleFactorVs800());
            

            DrawMenuItems(gameTime, eFontJustification.Left, fHeightOfTitleFont, transitionOffset, spriteBatch);
            DrawMenuTitle( spriteBatch, fHeightOfTitleFont, transitionOffset);
        }




#endregion
    }
}

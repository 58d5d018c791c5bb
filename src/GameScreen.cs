using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement {
  /// <summary>
  /// Describes a background texture that is tiled and scrolled behind a screen; the cycle frequency
  /// is the time in milliseconds for one full scroll cycle.
  /// </summary>
  public struct TiledSpriteBackgroundDesc {
    public Texture2D texBackground;
    public float fBackgroundSize;
    public float fCycleFrequencyInMS;
    public TiledSpriteBackgroundDesc( Texture2D p_texBackground, float p_fBackgroundSize, float p_fCycleFrequencyInMS ) {
      texBackground       = p_texBackground;
      fBackgroundSize     = p_fBackgroundSize;
      fCycleFrequencyInMS = p_fCycleFrequencyInMS;
    }
  }


  /// <summary>
  /// A screen is a single layer that has update and draw logic, and which
  /// can be combined with other layers to build up a complex menu system.
  /// For instance the main menu, the options menu, the "are you sure you
  /// want to quit" message box, and the main game itself are all implemented
  /// as screens.
  /// </summary>
  public abstract class GameScreen {
    #region Properties

    /// <summary>
    /// Normally when one screen is brought up over the top of another,
    /// the first screen will transition off to make room for the new
    /// one. This property indicates whether the screen is only a small
    /// popup, in which case screens underneath it do not need to bother
    /// transitioning off.
    /// </summary>
    public bool IsPopup
    {
      get { return isPopup; }
      protected set { isPopup = value; }
    }
    bool isPopup = false;

    /// <summary>
    /// Indicates how long the screen takes to
    /// transition on when it is activated.
    /// </summary>
    public TimeSpan TransitionOnTime
    {
      get { return transitionOnTime; }
      protected set { transitionOnTime = value; }
    }
    TimeSpan transitionOnTime = TimeSpan.Zero;


    /// <summary>
    /// Indicates how long the screen takes to
    /// transition off when it is deactivated.
    /// </summary>
    public TimeSpan TransitionOffTime
    {
      get { return transitionOffTime; }
      protected set { transitionOffTime = value; }
    }
    TimeSpan transitionOffTime = TimeSpan.Zero;


    /// <summary>
    /// Gets the current position of the screen transition, ranging
    /// from zero (fully active, no transition) to one (transitioned
    /// fully off to nothing).
    /// </summary>
    public float TransitionPosition {
      get { return transitionPosition; }
      protected set { transitionPosition = value; }
    }
    /// <summary>
    /// Starts at 1 (fully off) so a newly added screen fades in from nothing rather than popping
    /// in.
    /// </summary>
    float transitionPosition = 1;


    /// <summary>
    /// Gets the current alpha of the screen transition, ranging
    /// from 255 (fully active, no transition) to 0 (transitioned
    /// fully off to nothing).
    /// </summary>
    public byte TransitionAlpha {
      // Linear map of position to alpha, e.g. position 0.25 gives 255 - 63.75, truncated to 191.
      get { return (byte) (255 - TransitionPosition * 255); }
    }


    /// <summary>
    /// Gets the current screen transition state.
    /// </summary>
    public ScreenState ScreenState {
      get { return screenState; }
      protected set { screenState = value; }
    }
    /// <summary>
    /// New screens begin in TransitionOn so the first Update moves them toward Active.
    /// </summary>
    ScreenState screenState = ScreenState.TransitionOn;


    /// <summary>
    /// There are two possible reasons why a screen might be transitioning
    /// off. It could be temporarily going away to make room for another
    /// screen that is on top of it, or it could be going away for good.
    /// This property indicates whether the screen is exiting for real:
    /// if set, the screen will automatically remove itself as soon as the
    /// transition finishes.
    /// </summary>
    public bool IsExiting {
      get { return isExiting; }
      protected internal set { isExiting = value; }
    }
    bool isExiting = false;


    /// <summary>
    /// Checks whether this screen is active and can respond to user input.
    /// </summary>
    public bool IsActive {
      get {
        // A screen that is transitioning off or hidden never takes input, even when it holds
        // focus.
        return !otherScreenHasFocus &&
               (screenState == ScreenState.TransitionOn ||
                screenState == ScreenState.Active);
      }
    }
    bool otherScreenHasFocus;


    /// <summary>
    /// Gets the manager that this screen belongs to.
    /// </summary>
    public ScreenManager ScreenManager
    {
      get { return screenManager; }
      internal set { screenManager = value; }
    }
    ScreenManager screenManager;


    /// <summary>
    /// Gets the index of the player who is currently controlling this screen,
    /// or null if it is accepting input from any player. This is used to lock
    /// the game to a specific player profile. The main menu responds to input
    /// from any connected gamepad, but whichever player makes a selection from
    /// this menu is given control over all subsequent screens, so other
    /// gamepads are inactive until the controlling player returns to the main
    /// menu.
    /// </summary>
    public PlayerIndex? ControllingPlayer
    {
      get { return controllingPlayer; }
      internal set { controllingPlayer = value; }
    }
    protected PlayerIndex? controllingPlayer;
    #endregion
    #region Initialization


    /// <summary>
    /// Load graphics content for the screen.
    /// </summary>
    public virtual void LoadContent() { }


    /// <summary>
    /// Unload content for the screen.
    /// </summary>
    public virtual void UnloadContent() { }


    #endregion
    #region Update
    TiledSpriteBackgroundDesc? m_TiledSpriteBackgroundDesc = null;

    /// <summary>
    /// Setting this also switches tiled background scrolling and drawing on or off; assigning null
    /// turns both off.
    /// </summary>
    protected TiledSpriteBackgroundDesc? TiledSpriteBackgroundDesc
    {
      get { return m_TiledSpriteBackgroundDesc; }
      set
      {
        m_TiledSpriteBackgroundDesc = value;
        if( !m_TiledSpriteBackgroundDesc.HasValue ) {
          m_bUsingTiledBackground = false;
        }
        else {
          m_bUsingTiledBackground = true;
        }
      }
    }

    /// <summary>
    /// Allows the screen to run logic, such as updating the transition position.
    /// Unlike HandleInput, this method is called regardless of whether the screen
    /// is active, hidden, or in the middle of a transition.
    /// </summary>
    public virtual void Update( GameTime gameTime, bool otherScreenHasFocus,
                                                   bool coveredByOtherScreen)
    {
      // Stored each frame so IsActive reflects the current focus state.
      this.otherScreenHasFocus = otherScreenHasFocus;

      if (isExiting) {
        // If the screen is going away to die, it should transition off.
        screenState = ScreenState.TransitionOff;

        // RemoveScreen is only called once the fade has reached 1, so an exiting screen finishes
        // fading before it is removed.
        if (!UpdateTransition(gameTime, transitionOffTime, 1)) {
          // When the transition finishes, remove the screen.
          ScreenManager.RemoveScreen(this);
        }
      }
      else if (coveredByOtherScreen) {
        // If the screen is covered by another, it should transition off.
        if (UpdateTransition(gameTime, transitionOffTime, 1)) {
          // Still busy transitioning.
          screenState = ScreenState.TransitionOff;
        }
        else {
          // Transition finished!
          screenState = ScreenState.Hidden;
        }
      }
      else {
        // Otherwise the screen should transition on and become active.
        if (UpdateTransition(gameTime, transitionOnTime, -1)) {
          // Still busy transitioning.
          screenState = ScreenState.TransitionOn;
        }
        else {
          // Transition finished!
          screenState = ScreenState.Active;
        }
      }

      if( m_bUsingTiledBackground ) {
        // Advances the scroll by the fraction of one cycle elapsed; e.g. 16 ms against a 2000 ms
        // cycle adds 0.008. A zero cycle frequency makes this infinite.
        m_fCycleAmount += (float)gameTime.ElapsedGameTime.TotalMilliseconds / TiledSpriteBackgroundDesc.Value.fCycleFrequencyInMS;
        // Keeps the cycle amount in the range 0 to 1 and also drops any whole cycles from a long
        // frame.
        while( m_fCycleAmount > 1.0f ) {
          m_fCycleAmount -= 1.0f;
        }
      }
    }



    /// <summary>
    /// Helper for updating the screen transition position.
    /// </summary>
    bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction) {
      // How much should we move by?
      float transitionDelta;

      // A zero duration finishes the transition in a single step and avoids dividing by zero.
      if (time == TimeSpan.Zero) {
        transitionDelta = 1;
      }
      else {
        // Fraction of the transition covered this frame, e.g. 16 ms of a 200 ms fade moves 0.08.
        transitionDelta = (float) (gameTime.ElapsedGameTime.TotalMilliseconds /
                                                             time.TotalMilliseconds);
      }

      // Update the transition position.
      transitionPosition += transitionDelta * direction;

      // Did we reach the end of the transition?
      if ( ((direction < 0) && (transitionPosition <= 0)) ||
           ((direction > 0) && (transitionPosition >= 1)) )
      {
        // Clamped so an overshoot, such as a long frame, never leaves the position outside 0 to 1.
        transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
        return false;
      }

      // Otherwise we are still busy transitioning.
      return true;
    }


    bool m_bUsingTiledBackground;
    float m_fCycleAmount;


    #endregion
    #region Handle Input


    /// <summary>
    /// Handles input for this screen.
    /// </summary>
    public virtual void HandleInput( InputState input ) { }


    #endregion
    #region Drawing


    /// <summary>
    /// Draws the help glyphs.
    /// </summary>
    public virtual void DrawHelpGlyphs( SpriteBatch spriteBatch, GameTime gameTime ) { }

    /// <summary>
    /// Draws the screen.
    /// </summary>
    public virtual void Draw(GameTime gameTime) {

      if( m_bUsingTiledBackground ) {
        // Drawn before the help glyphs, so the glyphs appear on top of the background.
        HELPER.DrawTiledSpriteBackground( ScreenManager.SpriteBatch, TiledSpriteBackgroundDesc.Value.texBackground,
                                                  TiledSpriteBackgroundDesc.Value.fBackgroundSize, m_fCycleAmount, true );
      }
      if( IsActive ) {
        DrawHelpGlyphs( ScreenManager.SpriteBatch, gameTime );
      }
    }

    #endregion
    #region Public Methods


    /// <summary>
    /// Tells the screen to go away. Unlike ScreenManager.RemoveScreen, which
    /// instantly kills the screen, this method respects the transition timings
    /// and will give the screen a chance to gradually transition off.
    /// </summary>
    public void ExitScreen() {
      // With no fade-off time the screen is removed at once, because Update would otherwise still
      // have to run a transition step first.
      if (TransitionOffTime == TimeSpan.Zero) {
        // If the screen has a zero transition time, remove it immediately.
        ScreenManager.RemoveScreen(this);
      }
      else {
        // Otherwise flag that it should transition off and then exit.
        isExiting = true;
      }
    }


    #endregion
  }
}

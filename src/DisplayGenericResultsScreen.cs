/*
 * A popup results screen that reads its layout from an XML file and fills named placeholders
 * through its base class. It closes on select, cancel or the Y button, and shows a single back
 * glyph in place of the configurable help glyphs.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;


namespace GameStateManagement {
  class DisplayGenericResultsScreen : DisplayXMLScreenPlaceholders {
    
    public DisplayGenericResultsScreen( string szXMLFile )
      : base( szXMLFile ) {
    }

    /// <summary>
    /// Replaces the base handler entirely. Select, cancel or a fresh Y press from the controlling
    /// player each start the exit transition, and no input is passed on to the base class.
    /// </summary>
    public override void HandleInput( InputState input ) {

      PlayerIndex             playerIndex;
      
      if( input.IsMenuSelect( ControllingPlayer, out playerIndex ) ) {
        ExitScreen();
        return;
      }
      if( input.IsMenuCancel( ControllingPlayer, out playerIndex ) ) {
        ExitScreen();
        return;
      }
      if( input.IsNewButtonPress( Buttons.Y, ControllingPlayer, out playerIndex ) ) {
        ExitScreen();
      }
    }

    public override void DrawHelpGlyphs( SpriteBatch spriteBatch, GameTime gameTime ) {
      List<TEXTUREANDSTRING>     TextureAndStringList = new List<TEXTUREANDSTRING>();
      TextureAndStringList.Add( new TEXTUREANDSTRING( SharedGraphics.m_texButtonB, "Back" ) );

      if( TextureAndStringList.Count == 0 ) {
        return;
      }
      // The standard glyph layout, starting from the origin.
      Vector2 vBackStart              = Vector2.Zero;

      HELPER.DrawHelpGlyphs( ScreenManager.SpriteBatch, TextureAndStringList, GLOBALS.fStandardHelpGlyphButtonSize, GLOBALS.fStandardHelpGlyphTextScale, vBackStart, TransitionAlpha );
    }

    public override void Draw( GameTime gameTime ) {
      base.Draw( gameTime );
    }
  }
}

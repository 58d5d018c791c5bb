/*
 * Builds a popup screen from an XML layout file of TEXTITEM and BITMAPITEM elements and draws them
 * faded with the screen transition. The constructor only records the path; LoadContent parses the
 * file and loads textures, and the item lists stay null until the screen manager calls it.
 * DrawTextItem is virtual so subclasses can change what text each item shows.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Xml.Linq;

namespace GameStateManagement {
  class DisplayXMLScreen : GameScreen {
    protected List<TEXTITEM>          m_TextItemList;
    protected List<BITMAPITEM>        m_BitMapItemList;
    protected string                  m_szXMLFile;
    protected HELPGLYPHS              m_HelpGlyphs;

    private object _Tag = null;

    public object Tag { get { return _Tag; }set { _Tag = value; } }

    public DisplayXMLScreen( string szXMLFile ) {
      m_szXMLFile              = szXMLFile;
      // As a popup, screens beneath keep drawing instead of transitioning off; both transitions
      // last 0.2 seconds.
      IsPopup                  = true;
      TransitionOnTime         = TimeSpan.FromSeconds( 0.2 );
      TransitionOffTime        = TimeSpan.FromSeconds( 0.2 );
    }
    public void SetHelpGlyphs( HELPGLYPHS HelpGlyphs ) {
      m_HelpGlyphs = HelpGlyphs;
    }

    public override void LoadContent() {
      ContentManager               contentmanager = ScreenManager.Game.Content;

      m_TextItemList    = new List<TEXTITEM>();
      m_BitMapItemList  = new List<BITMAPITEM>();

      // Backslashes in the stored path become the platform separator, so a path written with
      // backslashes loads on any platform.
      XElement root = XElement.Load( m_szXMLFile.Replace( '\\', System.IO.Path.DirectorySeparatorChar ) );
      IEnumerable<XElement> TextItemElements = from el in root.Elements( "TEXTITEM" ) select el;
      foreach( XElement el in TextItemElements ) {
        TEXTITEM   TextItem           = new TEXTITEM();
        string        szJustification = (string)el.Element( "JUST" );
        // Only "left" and "center" are recognised, in any letter case; any other value leaves
        // eJust as the new TEXTITEM had it.
        switch( szJustification.ToLower() ) {
          case "left"  : TextItem.eJust  = eFontJustification.Left;   break;
          case "center": TextItem.eJust  = eFontJustification.Center; break;
        }
        string          szFont        = (string)el.Element( "FONT" );
        // Walks every eFonts value before MAX and keeps the first whose name matches FONT; with no
        // match the font field is left unchanged.
        for( eFonts Font = eFonts.Miramonte_Bold; Font != eFonts.MAX; Font++ ) {
          if( HELPER.StringsAreIdenticalI( szFont, Font + "" ) ) {
            TextItem.font             = Font;
            break;
          }
        }
        // The float conversions throw if SIZE, X or Y is missing from the element.
        TextItem.fSize              = (float)el.Element( "SIZE" );
        TextItem.szText             = (string)el.Element( "TEXT" );
        TextItem.vPos.X             = (float)el.Element( "X" );
        TextItem.vPos.Y             = (float)el.Element( "Y" );

        m_TextItemList.Add( TextItem );
      }

      IEnumerable<XElement> BitmapItemElements = from el in root.Elements( "BITMAPITEM" ) select el;
      foreach( XElement el in BitmapItemElements ) {
        BITMAPITEM   BitmapItem       = new BITMAPITEM();
        BitmapItem.szName             = (string)el.Element( "NAME" );
        BitmapItem.fSize              = (float)el.Element( "SIZE" );
        BitmapItem.vPos.X             = (float)el.Element( "X" );
        BitmapItem.vPos.Y             = (float)el.Element( "Y" );
        // NAME is used directly as the content asset name.
        BitmapItem.tex                = contentmanager.Load<Texture2D>( BitmapItem.szName );

        m_BitMapItemList.Add( BitmapItem );
      }
    }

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
        return;
      }
      base.HandleInput( input );
    }

    public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen ) {
      base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
    }
    public virtual void DrawTextItem(SpriteBatch spriteBatch, TEXTITEM ti, Color c ) {
      float fTextHeight = SharedFonts.GetTextHeight( ti.font, ti.fSize );
      Vector2 vpos = ti.vPos;
      // vPos.Y is the vertical centre of the line: half the scaled line height is subtracted, so a
      // 40-unit-high line at Y 300 is drawn from Y 280.
      vpos.Y -= fTextHeight / 2;
      // The final false means no Begin/End here; Draw calls this inside its own open batch.
      SharedFonts.DrawString( spriteBatch, ti.font,
                              ti.szText,
                              vpos,
                              c,
                              ti.fSize * ScreenMath.ScaleFactorVs800(),
                              ti.eJust,
                              false );

    }
    public override void DrawHelpGlyphs( SpriteBatch spriteBatch, GameTime gameTime ) {

      if( m_HelpGlyphs != null ) {
        HELPER.DrawHelpGlyphs( spriteBatch, m_HelpGlyphs, TransitionAlpha);
      }
      
    }

    public override void Draw( GameTime gameTime ) {
      SpriteBatch           SpriteBatch = ScreenManager.SpriteBatch;

      ScreenManager.FadeBackBufferToBlack( TransitionAlpha );

      SpriteBatch.Begin();
      Color                 c = GLOBALS.XMLScreenColor;
      // Alpha follows TransitionAlpha, so every item fades in and out with the screen.
      c.A = this.TransitionAlpha;
      foreach( BITMAPITEM bi in m_BitMapItemList ) {
        HELPER.DrawSprite( SpriteBatch, bi.tex, bi.fSize, bi.vPos, 0.0f, SpriteEffects.None, c );
      }

      foreach( TEXTITEM ti in m_TextItemList ) {
        DrawTextItem( SpriteBatch, ti, c);
      }

      SpriteBatch.End();
      // Called after End because the base draws the tiled background, if any, and the help glyphs
      // while the screen is active.
      base.Draw( gameTime );
    }

  }
}

/*
 * Extends the XML screen so that a text item whose whole text equals a registered placeholder key
 * is drawn with the registered value instead.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace GameStateManagement {
  class DisplayXMLScreenPlaceholders : DisplayXMLScreen {
    private Dictionary<string, string>    m_PlaceholderDictionary;
    public DisplayXMLScreenPlaceholders( string szXMLFile )
      : base( szXMLFile ) {
      m_PlaceholderDictionary = new Dictionary<string,string>();
    }

    public void SetPlaceholder( string szPlaceholder, string szValue ) {
      // Keys are stored lowercased and a repeated key overwrites the old value, so
      // SetPlaceholder("Score", "1200") makes an item with text "SCORE" draw "1200".
      m_PlaceholderDictionary[szPlaceholder.ToLower()] = szValue;
    }
    public override void DrawTextItem( SpriteBatch spriteBatch, TEXTITEM ti, Color c ) {
      float fTextHeight = SharedFonts.GetTextHeight( ti.font, ti.fSize );
      Vector2 vpos = ti.vPos;
      vpos.Y -= fTextHeight / 2;
      string szLowerTextItem = ti.szText.ToLower();
      string szStringToUse;
      // Matching is against the full lowercased text only and happens on every draw, so values set
      // after loading show on the next frame.
      if( m_PlaceholderDictionary.ContainsKey( szLowerTextItem ) ) {
        szStringToUse = m_PlaceholderDictionary[szLowerTextItem];
      }
      else {
        szStringToUse = ti.szText;
      }
      SharedFonts.DrawString( spriteBatch,
                              ti.font,
                              szStringToUse,
                              vpos,
                              c,
                              ti.fSize * ScreenMath.ScaleFactorVs800(),
                              ti.eJust,
                              false  );

    }

  }
}

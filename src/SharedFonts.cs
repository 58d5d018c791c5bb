using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement {
  ///////////////////////////////////////////////////////////////////////////////////////////////////////
  ///
  /// T E X T S E T
  ///
  ///////////////////////////////////////////////////////////////////////////////////////////////////////

  public class TEXTINFO {
    public eFonts                       Font;           // which font
    public string                       text;           // text to draw
    public Vector2                      position;       // location to draw
    public Color                        color;          // modulation color
    public float                        rotation;       // rotation angle in radians around origin
    public Vector2                      origin;         // center of rotation
    public float                        scale;

    // data built in initialize
    public eFontJustification           justification;  // how are lines justified

    public TEXTINFO() {
      Initialize();
    }

    // resets the TEXTINFO
    public void Initialize() {
      Font          = GLOBALS.FontForFontClass;
      text          = "";
      position      = Vector2.Zero;
      color         = GLOBALS.FontForFontClassColor;
      rotation      = 0;
      origin        = Vector2.Zero;
      scale         = 0;
      justification = eFontJustification.Center;
    }

    /// <summary>
    /// ti1 itself is changed and returned.
    /// </summary>
    public static TEXTINFO operator+( TEXTINFO ti1, TEXTINFO ti2 ) {
      TEXTINFO         ret = ti1;
      ret.position += ti2.position;
      ret.rotation += ti2.rotation;
      ret.scale    += ti2.scale;

      return ret;
    }

  }
  /// <summary>
  /// A reusable text slot holding static data (m_ti) and per-update deltas (m_tiAnim), drawn with a
  /// drop shadow.
  /// </summary>
  public class TEXTSET {
    private const  float                g_fFontShadowOffsetX     = 0.7f;
    private const  float                g_fFontShadowOffsetY     = 0.7f;

    public bool                         m_bActive;
    public TEXTINFO                     m_ti;
    public TEXTINFO                     m_tiAnim;
    public SpriteFont[]                 m_Fonts;

    public TEXTSET( SpriteFont[] p_Fonts ) {
      m_Fonts      = p_Fonts;
      Initialize();
    }

    // shuts down the TEXTSET
    public void Initialize() {
      m_bActive = false;
      m_ti      = new TEXTINFO();
      m_tiAnim  = new TEXTINFO();
      m_ti      .Initialize();
      m_tiAnim  .Initialize();
    }

    // sets the static data to start this TEXTSET
    public void SetText(eFonts Font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, eFontJustification justification) {
      m_ti.Font            = Font;
      m_ti.text            = text;
      m_ti.position        = position;
      m_ti.color           = color;
      m_ti.rotation        = rotation;
      m_ti.origin          = origin;
      m_ti.scale           = scale;
      m_ti.justification   = justification;
      // activate the text set
      m_bActive            = true;
    }


    // sets the non-static data to start this TEXTSET
    public void SetAnimData(Vector2 position, float rotation, float scale) {
      m_tiAnim.position    = position;
      m_tiAnim.rotation    = rotation;
      m_tiAnim.scale       = scale;
    }

    // update the text particle
    public void Update() {
      if(m_ti.text == "") {
        return;
      }
      // Adds the position, rotation and scale deltas once per Update, so a text set keeps drifting
      // until it leaves the allowed range.
      m_ti += m_tiAnim;

    }

    // draws the text
    public void Draw(SpriteBatch spriteBatch, bool SpriteBatchBeginEnd) {
      SpriteFont              Font;
      Vector2                 vRealPosition = Vector2.Zero;

      // if we have no text, this is not an active text set
      if(m_ti.text == "") {
        return;
      }

      // handle the cleanup of stuff that is off-screen (or bigger than 30x fonts)
      if(m_ti.position.X > ScreenMath.m_vLogicalScreenDims.X * 3 ||
         m_ti.position.X < ScreenMath.m_vLogicalScreenDims.X * -3 ||
         m_ti.position.Y > ScreenMath.m_vLogicalScreenDims.Y * 3 ||
         m_ti.position.Y < ScreenMath.m_vLogicalScreenDims.Y * -3 ||
         m_ti.scale > 30 ) {
        m_bActive = false;
        return;
      }

      // The eFonts value is used as an index into m_Fonts, so the enum order must match the load
      // order of m_szFontNames.
      Font = m_Fonts[(int)m_ti.Font];

      // calculate the position of it for justifications
      switch( m_ti.justification) {
        case eFontJustification.Center:
          {
            Vector2 vdimen = ScreenMath.LogicalToScreenPoint( m_ti.position );
            Vector2 vdim = Font.MeasureString( m_ti.text ) / 2f;
            // Measured half-size is multiplied by scale so the scaled text is centred on the
            // point, e.g. a 100x20 string at scale 2 shifts by (100,20).
            vRealPosition = vdimen - vdim * m_ti.scale;
          }
        break;
        
        case eFontJustification.Left:
          vRealPosition = ScreenMath.LogicalToScreenPoint( m_ti.position );
          break;
      }

      // transform the logical units to real units
      Vector2 vShadowOffset;
      // The shadow offset is in logical units and is converted so it keeps its size at any
      // resolution.
      vShadowOffset = new Vector2 (TEXTSET.g_fFontShadowOffsetX, TEXTSET.g_fFontShadowOffsetY);
      vShadowOffset.X = ScreenMath.LogicalToScreenSize (vShadowOffset.X);
      vShadowOffset.Y = ScreenMath.LogicalToScreenSize (vShadowOffset.Y);

      if( SpriteBatchBeginEnd ) {
        spriteBatch.Begin();
      }
      // The shadow is drawn first, in black, with the text's own alpha so it fades along with the
      // text.
      Color c = Color.Black;
      c.A = m_ti.color.A;
      spriteBatch.DrawString(Font, m_ti.text,
                             vRealPosition + vShadowOffset,
                             c,
                             m_ti.rotation, m_ti.origin, m_ti.scale,
                             SpriteEffects.None, 0);
      spriteBatch.DrawString(Font, m_ti.text,
                             vRealPosition,
                             m_ti.color,
                             m_ti.rotation, m_ti.origin, m_ti.scale,
                             SpriteEffects.None, 0);
      if( SpriteBatchBeginEnd ) {
        spriteBatch.End();
      }
    }
  }
  ///////////////////////////////////////////////////////////////////////////////////////////////////////
  ///
  /// S H A R E D  F O N T S
  ///
  ///////////////////////////////////////////////////////////////////////////////////////////////////////

  static class SharedFonts {
    public static SpriteFont[]          m_Fonts;
    public static int                   m_iNumFontNames;
    public static string[]              m_szFontNames = {
                                                            "F_Miramonte_Bold",
                                                            "Pescadero_Bold",
                                                            "gamefont"  };

    static TEXTSET[]                m_TextSet;
    static int                      m_NumTextSets;

    public static void Initialize(ContentManager ContentManager) {


      m_iNumFontNames             = m_szFontNames.Length;
      m_Fonts                     = new SpriteFont[m_iNumFontNames];
      for( int i = 0; i < m_iNumFontNames; i++ ) {
        m_Fonts[i] = ContentManager.Load<SpriteFont>( "Fonts\\" + m_szFontNames[i] );
      }
      // A fixed pool of 20 text sets; when all are active, Add returns -1.
      m_NumTextSets = 20;
      m_TextSet = new TEXTSET[m_NumTextSets];
      for(int i = 0 ; i < m_NumTextSets ; i++) {
        m_TextSet[i] = new TEXTSET(m_Fonts);
      }
    }

    public static SpriteFont GetSpritefontFromEnum(eFonts font) {
      return m_Fonts[(int)font];
    }

    // Quick way to draw a string at any time using the SpriteBatch passed in
    // In this way, you can build a menu system that doesn't use the main spritebatch
    //
    // It generally uses all the features of the TEXTSET but in an interchangeable way
    //
    // It creates a new TEXTSET in this application but without setting anything
    // It is never added as a real TEXTSET
    public static void DrawString( SpriteBatch spriteBatch, eFonts font, string szText, Vector2 vLogicalPosition, Color color, float fScale, eFontJustification eJusts  ) {
      DrawString( spriteBatch, font, szText, vLogicalPosition, color, fScale, eJusts, true );
    }
    public static void DrawString( SpriteBatch spriteBatch, eFonts font, string szText, Vector2 vLogicalPosition, Color color, float fScale, eFontJustification eJusts, bool SpriteBatchBeginEnd ) {

      // A throwaway TEXTSET, not taken from the pool, so it does not use up a slot.
      TEXTSET                 tsTemp = new TEXTSET( m_Fonts );
      tsTemp.Initialize();
      tsTemp.SetText( font, szText, vLogicalPosition, color, 0, Vector2.Zero, fScale, eJusts );

      tsTemp.Draw( spriteBatch, SpriteBatchBeginEnd );
    }

    // Safe area is from the GLOBAL file and assumes it's centered
    public static void DrawHelpText( SpriteBatch spriteBatch, eFonts font, string[] szText, Color color, bool SpriteBatchBeginEnd ) {

      float  fLineSpacing = ScreenMath.ScaleFactorVs800() * 1.2f * ScreenMath.ScreenToLogicalSize( GetSpritefontFromEnum(font).LineSpacing * GLOBALS.fHelpTextSize );

      // Stacks the lines upward so the last line ends at the bottom edge of the safe area. Y is
      // measured from the screen centre.
      float  fTopY        = GLOBALS.fLogicalScreenHeight * GLOBALS.fSafeAreaPercentage / 2.0f - fLineSpacing * szText.Length;
      float  fTopX        = 0;

      foreach( string szTemp in szText ) {
        Vector2 vLogPos = new Vector2(fTopX, fTopY);
        DrawString( spriteBatch, font, szTemp, vLogPos, color, GLOBALS.fHelpTextSize * ScreenMath.ScaleFactorVs800(),
                    eFontJustification.Center, SpriteBatchBeginEnd );

        fTopY += fLineSpacing;
      }

    }

    public static int Add(eFonts Font, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, eFontJustification justification) {
      for(int i=0; i<m_NumTextSets ; i++) {
        // Takes the first inactive slot; the returned index is needed for SetAnimData and Remove.
        if(!m_TextSet[i].m_bActive) {
          m_TextSet[i].Initialize();
          m_TextSet[i].SetText(Font, text, position, color, rotation, origin, scale, justification);
          return i;
        }
      }
      return -1;
    }
    public static void SetAnimData(int iText, Vector2 position, float rotation, float scale) {
      m_TextSet[iText].SetAnimData(position, rotation, scale);
    }
    public static void Remove(int i) {
      // Only the upper bound is checked; a negative index, such as -1 from a failed Add, throws.
      if(i >= m_NumTextSets) {
        return;
      }
      m_TextSet[i].Initialize();
    }
    public static void RemoveAll(int i) {
      // The argument is ignored and overwritten; every slot is reset.
      for(i=0 ; i<m_NumTextSets ; i++) {
        Remove(i);
      }
    }
    public static void Update() {
      for(int i=0 ; i<m_NumTextSets ; i++) {
        if(m_TextSet[i].m_bActive) {
          m_TextSet[i].Update();
        }
      }
    }
    public static void Draw(SpriteBatch spriteBatch, bool SpriteBatchBeginEnd) {
      for(int i=0 ; i<m_NumTextSets ; i++) {
        if(m_TextSet[i].m_bActive) {
          m_TextSet[i].Draw(spriteBatch, SpriteBatchBeginEnd);
        }
      }
    }
    public static float GetTextHeight(eFonts font, float fScale) {
      float fResult;
      // Converts one line height in pixels to logical units, then applies both the item scale and
      // the global scale, matching the scale DrawString uses.
      float fPixelHeight = m_Fonts[(int)font].LineSpacing;
      fResult = ScreenMath.ScreenToLogicalSize(fPixelHeight); //get height in logical units since thats
                                                              //what we're using to set the font size
      fResult *= fScale; //multiple by the set scale
      fResult *= ScreenMath.ScaleFactorVs800(); //account for scaling the whole game
      return fResult;
    }
   }

}

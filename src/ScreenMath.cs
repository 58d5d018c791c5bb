using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    public class ScreenMath
    {
        /// <summary>
        /// specific screen size
        /// </summary>
        public static Vector2 m_vRealScreenDimensions;

        /// <summary>
        /// logical size of the playfield, stuff will automatically be placed in this coordinate system.
        /// (despite the name, this is more of x,z dims if you look at it from the top down
        /// </summary>
        public static Vector2 m_vLogicalScreenDims;

        public static Viewport m_LogicalViewport;



        /// <summary>
        /// Must run before any conversion. Until then all dimensions are zero, and the divisions
        /// give NaN or infinity.
        /// </summary>
        public static void Init(float fLogicalX, float fLogicalY, float fRealX, float fRealY)
        {

            m_vLogicalScreenDims.X = fLogicalX;
            m_vLogicalScreenDims.Y = fLogicalY;

            m_vRealScreenDimensions.X = fRealX;
            m_vRealScreenDimensions.Y = fRealY;

            m_LogicalViewport = new Viewport();
            m_LogicalViewport.Width = (int)fLogicalX;
            m_LogicalViewport.Height = (int)fLogicalY;


            // The logical origin is the centre: with a logical width of 1200, X spans -600 to 600.
            m_LogicalViewport.X = (int)(-fLogicalX / 2);
            m_LogicalViewport.Y = (int)(-fLogicalY / 2);
            m_LogicalViewport.MinDepth = 0.0f;
            m_LogicalViewport.MaxDepth = 1.0f;
        }

        public static Vector2 LogicalToScreenPoint(Vector2 v)
        {
            Vector2 vResult = new Vector2();
            // Shifts the centred origin to the top-left, then scales. With 1200 logical and 1280
            // real, logical 0 maps to 640 and -600 maps to 0.
            vResult.X = ((v.X + (m_vLogicalScreenDims.X / 2)) * (m_vRealScreenDimensions.X / m_vLogicalScreenDims.X));
            vResult.Y = ( (v.Y + (m_vLogicalScreenDims.Y / 2) )* (m_vRealScreenDimensions.Y / m_vLogicalScreenDims.Y));
            return vResult;
        }

        public static float LogicalToScreenSize(float f)
        {
            // Uses only the horizontal ratio, so sizes scale uniformly even when the two axis
            // ratios differ.
            return f * m_vRealScreenDimensions.X / m_vLogicalScreenDims.X;
        }

        public static float ScaleFactorVs800()
        {
            // Real width over 800, e.g. 1.6 at 1280 wide.
            return ( m_vRealScreenDimensions.X/ 800.0f);
        }

        public static float ScreenToLogicalSize(float f)
        {
            return f * m_vLogicalScreenDims.X / m_vRealScreenDimensions.X;
        }

        public static Vector2 ScreenToLogical(Vector2 v)
        {
            Vector2 vResult = Vector2.Zero;
            // Scales only; no centre offset is removed, so this maps sizes or deltas, not
            // positions produced by LogicalToScreenPoint.
            vResult.X = v.X * m_vLogicalScreenDims.X / m_vRealScreenDimensions.X;
            vResult.Y = v.Y * m_vLogicalScreenDims.Y / m_vRealScreenDimensions.Y;
            return vResult;
        }

        /// <summary>
        /// Convert from logical to screen coordinates.
        /// This routine is a linear conversion from
        /// the logical screen to the visible screen.
        /// </summary>
        public static Rectangle LogicalToScreenRect(Rectangle rect)
        {
            Rectangle r;
            r = new Rectangle();
            Vector2 pt = new Vector2(rect.X, rect.Y);
            Vector2 ptNew = LogicalToScreenPoint(pt);

            r.X = (int)ptNew.X;
            r.Y = (int)ptNew.Y;
            // Height also uses the horizontal ratio. All values truncate toward zero.
            r.Width = (int)LogicalToScreenSize(rect.Width);
            r.Height = (int)LogicalToScreenSize(rect.Height);
            return r;
        }


        /// <summary>
        /// given a given point in logical space, it returns a square centered on that point with width / height == fSize
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="fSize"></param>
        /// <returns></returns>
        public static Rectangle GetRectFromPointAndSize(Vector2 pt, float fSize)
        {
            Rectangle r;
            r = new Rectangle();
            Vector2 vPoint = LogicalToScreenPoint(pt);
            float fReal = LogicalToScreenSize(fSize);
            // Size 20 at 1200 logical over 1280 real is 21.33 pixels. The square is 21 wide,
            // offset back from the point by half of 21.33.
            r.X = (int)(vPoint.X - fReal / 2);
            r.Y = (int)(vPoint.Y - fReal / 2);
            r.Width = (int)fReal;
            r.Height = (int)fReal;
            return r;
        }


    }
}

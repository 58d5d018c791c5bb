// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): draws no pixels; SpriteBatch keeps
// XNA's Begin/End rules and records drawn strings, which GraphicsDevice.Present prints to standard output.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        None,
        AlphaBlend,
        Additive
    }

    public enum SpriteEffects
    {
        None,
        FlipHorizontally,
        FlipVertically
    }

    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// Components from 0 to 1, clamped.
        /// </summary>
        public Color(float r, float g, float b, float a) : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a))
        {
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public byte A { get; set; }

        public static Color Black { get { return new Color(0, 0, 0, 255); } }
        public static Color White { get { return new Color(255, 255, 255, 255); } }
        public static Color Red { get { return new Color(255, 0, 0, 255); } }
        public static Color Orange { get { return new Color(255, 165, 0, 255); } }
        public static Color Yellow { get { return new Color(255, 255, 0, 255); } }
        public static Color Green { get { return new Color(0, 128, 0, 255); } }
        public static Color Blue { get { return new Color(0, 0, 255, 255); } }
        public static Color Purple { get { return new Color(128, 0, 128, 255); } }
        public static Color Gray { get { return new Color(128, 128, 128, 255); } }
        public static Color DarkGoldenrod { get { return new Color(184, 134, 11, 255); } }

        static byte ToByte(float value)
        {
            return (byte)Math.Round(Math.Clamp(value, 0f, 1f) * 255f);
        }
    }

    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float MinDepth { get; set; }
        public float MaxDepth { get; set; }
    }

    public struct DisplayMode
    {
        internal DisplayMode(int width, int height, int refreshRate)
        {
            Width = width;
            Height = height;
            RefreshRate = refreshRate;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int RefreshRate { get; private set; }
    }

    public class GraphicsAdapter
    {
        static readonly GraphicsAdapter defaultAdapter = new GraphicsAdapter();
        static readonly ReadOnlyCollection<GraphicsAdapter> adapters = new ReadOnlyCollection<GraphicsAdapter>(new[] { defaultAdapter });

        GraphicsAdapter()
        {
        }

        public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }
        public static ReadOnlyCollection<GraphicsAdapter> Adapters { get { return adapters; } }

        /// <summary>
        /// 1280x720 at 60 Hz, or what XNA_DISPLAY_MODE gives as "WIDTHxHEIGHT@HZ".
        /// </summary>
        public DisplayMode CurrentDisplayMode
        {
            get
            {
                string mode = Environment.GetEnvironmentVariable("XNA_DISPLAY_MODE");
                if (mode == null)
                {
                    return new DisplayMode(1280, 720, 60);
                }
                string[] parts = mode.Split('x', '@');
                return new DisplayMode(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
            }
        }

        public bool IsWideScreen
        {
            get
            {
                DisplayMode mode = CurrentDisplayMode;
                return mode.Width * 3 > mode.Height * 4;
            }
        }
    }

    public class GraphicsDevice
    {
        internal readonly List<string> Strings = new List<string>();
        List<string> printed = new List<string>();
        int frame;

        internal GraphicsDevice(int width, int height)
        {
            Viewport = new Viewport { Width = width, Height = height, MaxDepth = 1 };
        }

        public Viewport Viewport { get; private set; }

        public void Clear(Color color)
        {
        }

        /// <summary>
        /// Prints the frame's strings (consecutive repeats once) when they differ from the last ones printed.
        /// </summary>
        public void Present()
        {
            frame++;
            List<string> lines = new List<string>();
            foreach (string text in Strings)
            {
                if (lines.Count == 0 || lines[lines.Count - 1] != text)
                {
                    lines.Add(text);
                }
            }
            Strings.Clear();
            if (lines.SequenceEqual(printed))
            {
                return;
            }
            printed = lines;
            Console.Out.WriteLine("--- frame " + frame + " ---");
            foreach (string line in lines)
            {
                Console.Out.WriteLine(line);
            }
            Console.Out.Flush();
        }
    }

    public class Texture2D
    {
        internal Texture2D(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public class SpriteFont
    {
        readonly float charWidth;

        internal SpriteFont(float size, float spacing, IList<char> characters, char? defaultCharacter)
        {
            charWidth = size / 2;
            // LineSpacing comes from the size alone: size 14 gives ceil(18.67) = 19. XNA takes it
            // from the processed font's glyphs.
            LineSpacing = (int)Math.Ceiling(size * 4 / 3);
            Spacing = spacing;
            Characters = new ReadOnlyCollection<char>(characters);
            DefaultCharacter = defaultCharacter;
        }

        public int LineSpacing { get; private set; }
        public float Spacing { get; private set; }
        public ReadOnlyCollection<char> Characters { get; private set; }
        public char? DefaultCharacter { get; private set; }

        /// <summary>
        /// Widest line by number of lines times LineSpacing; every character is Size/2 wide plus Spacing.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            float width = 0;
            float line = 0;
            int lines = 1;
            foreach (char c in text)
            {
                if (c == '\n')
                {
                    lines++;
                    line = 0;
                }
                else if (c != '\r')
                {
                    if (DefaultCharacter == null && !Characters.Contains(c))
                    {
                        throw new ArgumentException("The character '" + c + "' (0x" + ((int)c).ToString("x4") + ") is not in this SpriteFont.", "text");
                    }
                    line += charWidth + Spacing;
                    width = Math.Max(width, line);
                }
            }
            return new Vector2(width, lines * LineSpacing);
        }
    }

    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        bool begun;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend);
        }

        public void Begin(SpriteBlendMode blendMode)
        {
            if (begun)
            {
                throw new InvalidOperationException("Begin cannot be called again before End.");
            }
            begun = true;
        }

        public void End()
        {
            CheckBegun("End");
            begun = false;
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            // Nothing is checked but Begin; XNA throws ArgumentNullException for a null texture.
            CheckBegun("Draw");
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, SpriteEffects effects, float layerDepth)
        {
            CheckBegun("Draw");
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            CheckBegun("DrawString");
            // A null font or text ends in NullReferenceException here, where XNA throws
            // ArgumentNullException; a character missing from a font without DefaultCharacter
            // throws ArgumentException, as in XNA.
            spriteFont.MeasureString(text);
            device.Strings.Add(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            // Rotation, origin, scale, effects and layerDepth are ignored; only the text is
            // recorded.
            DrawString(spriteFont, text, position, color);
        }

        void CheckBegun(string method)
        {
            if (!begun)
            {
                throw new InvalidOperationException(method + " cannot be called before Begin.");
            }
        }
    }
}

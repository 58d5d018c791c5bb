// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework): Game runs a fixed 60 frames a second
// loop driven by the console input script; plus the math types, components and services the game uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator *(float s, Vector2 a) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator /(Vector2 a, float s) { return new Vector2(a.X / s, a.Y / s); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return HashCode.Combine(X, Y); }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    public static class MathHelper
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    /// <summary>
    /// Xbox 360 runtime's Thread.SetProcessorAffinity; does nothing here.
    /// </summary>
    public static class ThreadExtensions
    {
        public static void SetProcessorAffinity(this Thread thread, params int[] processorAffinity)
        {
        }
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void AddService(Type type, object provider)
        {
            services.Add(type, provider);
        }

        public object GetService(Type type)
        {
            object provider;
            services.TryGetValue(type, out provider);
            return provider;
        }
    }

    public class GameComponent
    {
        public GameComponent(Game game)
        {
            Game = game;
        }

        public Game Game { get; private set; }
        public int UpdateOrder { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game) : base(game)
        {
        }

        public GraphicsDevice GraphicsDevice { get { return Game.GraphicsDevice; } }
        public int DrawOrder { get; set; }

        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        public virtual void Draw(GameTime gameTime)
        {
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }
    }

    public class GameComponentCollection : Collection<GameComponent>
    {
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            // Only links the manager to the game; XNA's GraphicsDeviceManager also adds itself to
            // game.Services as IGraphicsDeviceManager and IGraphicsDeviceService.
            game.GraphicsDeviceManager = this;
        }

        public int PreferredBackBufferWidth { get; set; } = 800;
        public int PreferredBackBufferHeight { get; set; } = 600;
        public GraphicsDevice GraphicsDevice { get; internal set; }
    }

    public class Game : IDisposable
    {
        static readonly TimeSpan Step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        readonly Stopwatch clock = Stopwatch.StartNew();
        TimeSpan nextTick;
        bool exiting;

        public Game()
        {
            Content = new ContentManager(Services);
        }

        public GameComponentCollection Components { get; } = new GameComponentCollection();
        public GameServiceContainer Services { get; } = new GameServiceContainer();
        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get; private set; }
        internal GraphicsDeviceManager GraphicsDeviceManager { get; set; }

        /// <summary>
        /// Creates the device, initializes, then runs frames until Exit or the end of the input script.
        /// </summary>
        public void Run()
        {
            InputScript input = new InputScript(Console.In);
            GraphicsDeviceManager manager = GraphicsDeviceManager ?? new GraphicsDeviceManager(this);
            GraphicsDevice = manager.GraphicsDevice = new GraphicsDevice(manager.PreferredBackBufferWidth, manager.PreferredBackBufferHeight);
            Initialize();
            TimeSpan total = TimeSpan.Zero;
            nextTick = clock.Elapsed;
            while (!exiting && input.NextFrame())
            {
                total += Step;
                GameTime gameTime = new GameTime(total, Step);
                Update(gameTime);
                Draw(gameTime);
                GraphicsDevice.Present();
                nextTick += Step;
                TimeSpan now = clock.Elapsed;
                if (nextTick > now)
                {
                    Thread.Sleep(nextTick - now);
                }
                else
                {
                    // When a frame overruns, the schedule restarts from now and the lost time is
                    // dropped; XNA's fixed-step Game instead runs extra Updates without Draw to
                    // catch up and sets IsRunningSlowly.
                    nextTick = now;
                }
            }
        }

        public void Exit()
        {
            exiting = true;
        }

        public void ResetElapsedTime()
        {
            nextTick = clock.Elapsed;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Only initializes the components; XNA's Game.Initialize also calls the game's own
        /// LoadContent, which this Game lacks.
        /// </summary>
        protected virtual void Initialize()
        {
            for (int i = 0; i < Components.Count; i++)
            {
                Components[i].Initialize();
            }
        }

        protected virtual void Update(GameTime gameTime)
        {
            // Every component updates every frame in UpdateOrder, and every drawable one draws in
            // DrawOrder; there are no Enabled or Visible flags, which XNA checks before Update and
            // Draw.
            foreach (GameComponent component in Components.OrderBy(c => c.UpdateOrder).ToList())
            {
                component.Update(gameTime);
            }
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in Components.OfType<DrawableGameComponent>().OrderBy(c => c.DrawOrder).ToList())
            {
                component.Draw(gameTime);
            }
        }
    }
}

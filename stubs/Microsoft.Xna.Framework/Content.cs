// Stand-in for the XNA Framework 3.1 (Microsoft.Xna.Framework.Content): loads Texture2D from "<asset>.png"
// (size from the PNG header) and SpriteFont from "<asset>.spritefont" (the font description XML).
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> assets = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, "")
        {
        }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            // The serviceProvider argument is ignored and may be null in this stub; XNA's
            // ContentManager keeps it as ServiceProvider and throws ArgumentNullException when it
            // is null.
            RootDirectory = rootDirectory;
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// Loads the asset once per name (backslashes are separators) until Unload.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset;
            if (!assets.TryGetValue(assetName, out asset))
            {
                string path = Path.Combine(RootDirectory, assetName).Replace('\\', '/');
                if (typeof(T) == typeof(Texture2D))
                {
                    asset = LoadTexture(Find(path + ".png"));
                }
                else if (typeof(T) == typeof(SpriteFont))
                {
                    asset = LoadFont(Find(path + ".spritefont"));
                }
                else
                {
                    throw new ContentLoadException("Loading " + typeof(T).Name + " assets is not supported: " + assetName);
                }
                assets[assetName] = asset;
            }
            return (T)asset;
        }

        public void Unload()
        {
            // This stub only forgets the cached assets so the next Load reads the files again;
            // XNA's Unload also disposes each loaded asset that is IDisposable.
            assets.Clear();
        }

        static string Find(string file)
        {
            if (!File.Exists(file))
            {
                throw new ContentLoadException("File not found: " + file);
            }
            return file;
        }

        static Texture2D LoadTexture(string file)
        {
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file))
            {
                stream.ReadExactly(header);
            }
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)));
        }

        static SpriteFont LoadFont(string file)
        {
            XElement asset = XDocument.Load(file, LoadOptions.PreserveWhitespace).Root.Element("Asset");
            List<char> characters = new List<char>();
            foreach (XElement region in asset.Element("CharacterRegions").Elements("CharacterRegion"))
            {
                for (int c = region.Element("Start").Value[0]; c <= region.Element("End").Value[0]; c++)
                {
                    characters.Add((char)c);
                }
            }
            XElement defaultCharacter = asset.Element("DefaultCharacter");
            return new SpriteFont((float)asset.Element("Size"), (float?)asset.Element("Spacing") ?? 0, characters,
                defaultCharacter == null ? (char?)null : defaultCharacter.Value[0]);
        }
    }
}

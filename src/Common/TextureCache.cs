using System.Collections;
using System.Drawing;

namespace WallabyWay.Common
{
    /// <summary>
    /// Bitmaps by texture name, shared by all games; a file is read once, the first time its name
    /// is loaded.
    /// </summary>
    public class TextureCache
    {
        private static TextureCache _instance = null;

        private Hashtable _textures = new Hashtable();

        public static TextureCache GetInstance()
        {
            if (_instance == null)
                _instance = new TextureCache();
            return _instance;
        }

        public void LoadTexture(string name, string file)
        {
            if (!_textures.ContainsKey(name))
                _textures[name] = new Bitmap(file);
        }

        public Bitmap GetTexture(string name)
        {
            return (Bitmap)_textures[name];
        }
    }
}

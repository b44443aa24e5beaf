using System.Collections;
using System.Windows.Forms;
using WallabyWay.Common;

namespace WallabyWay.Games
{
    /// <summary>
    /// Base of every game. The engine calls InitializeGame, LoadTextures, LoadSprites, LoadHUD and
    /// StartGame in that order; the main window's timer then calls FrameMove and MoveAllSprites,
    /// and its paint draws the sprites.
    /// </summary>
    public abstract class Game
    {
        protected GameEngine _engine;

        // Sprites by name, kept in ordinal order of their names: the leading digit is the layer.
        protected SortedList _sprites = new SortedList(System.StringComparer.Ordinal);

        public Game(GameEngine engine, MainForm device)
        {
            _engine = engine;
        }

        public abstract string GetGameKey();
        public abstract string GetGameName();
        public abstract void LoadTextures();
        public abstract void LoadSprites();
        public abstract void LoadHUD(MainForm hud);
        public abstract void InitializeGame();
        public abstract void StartGame();
        public abstract void ProcessKeyEvent(KeyEventArgs e);
        public abstract void FrameMove(float elapsedTime);

        public GameEngine GetGameEngine()
        {
            return _engine;
        }

        /// <summary>
        /// Width and height are those of the whole bitmap; the sprite gives the frame size.
        /// </summary>
        protected void AddTexture(string name, string file, int w, int h)
        {
            TextureCache.GetInstance().LoadTexture(name, file);
        }

        /// <summary>
        /// Replaces a sprite already under the name.
        /// </summary>
        protected void AddMOBSprite(string name, string textureName, int w, int h)
        {
            _sprites[name] = new MOBSprite(TextureCache.GetInstance().GetTexture(textureName), 0, 0, w, h);
        }

        protected void RemoveMOBSprite(string name)
        {
            _sprites.Remove(name);
        }

        public void MoveAllSprites(float elapsedTime)
        {
            foreach (MOBSprite sprite in _sprites.Values)
            {
                sprite.MoveSprite(elapsedTime);
            }
        }

        public void DrawAllSprites(PaintEventArgs e)
        {
            foreach (MOBSprite sprite in _sprites.Values)
            {
                sprite.DrawSprite(e);
            }
        }
    }
}

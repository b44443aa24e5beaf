/*
 * Holds one instance of every game, keyed by each game's own key, and switches between them on
 * request. The single engine is made once through CreateGameEngine, and GetInstance returns null
 * until then. A switch clears the HUD and the main window, tells the game board the new key, then
 * runs the new game's setup hooks in a fixed order. EndGame switches back to whichever key
 * SetReturnGame last stored.
 */
using System.Collections;
using System.Windows.Forms;
using WallabyWay.Games;

namespace WallabyWay
{
    /// <summary>
    /// Game engine is primarily responsible for loading up and unloading games
    /// and allowing code in a game to interact with the main form.
    /// </summary>
    public class GameEngine
    {
        // Singleton.
        private static GameEngine _instance = null;

        // Stores map of unique game key to game instance.        
        private Hashtable _games;
        private MainForm _device;
        private string _currentGameKey;
        private string _returnGameKey;
        

        // Can communicate to the device manager.
        private IGameBoard _gameBoard;


        public static GameEngine GetInstance()
        {
            return _instance;
        }

        public static void CreateGameEngine(MainForm device, IGameBoard gameBoard)
        {
            // Later calls are ignored, so the first device and board passed in stay in use.
            if (_instance == null)
                _instance = new GameEngine(device, gameBoard);
        }

              
        public GameEngine( MainForm device, IGameBoard gameBoard )
        {
            _games = new Hashtable();
            _device = device;
            _gameBoard = gameBoard;
            LoadGames();            
        }

        private void LoadGames()
        {
            // Load up all of the games in the system.
            Game game = new WallabyWay.Games.MainMenuGame( this, _device );
            
            // Hashtable.Add throws on a duplicate key, so every game must return a distinct
            // GetGameKey.
            _games.Add( game.GetGameKey(), game);

            // The main menu's key becomes current without running its setup hooks; those run only
            // through SetCurrentGame.
            _currentGameKey = game.GetGameKey();

            game = new WallabyWay.Games.SightWordSprintGame( this, _device );
            _games.Add( game.GetGameKey(), game);

            game = new WallabyWay.Games.SightWordReviewGame( this, _device );
            _games.Add( game.GetGameKey(), game);

            game = new WallabyWay.Games.NumberReview( this, _device );
            _games.Add( game.GetGameKey(), game);

            game = new WallabyWay.Games.JoeyJumpGame(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.ShapeReview(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.JudgingJoeyJumpGame(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.BoomerangBarrageGame(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.KoalaCanvasGame(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.WheresJoeyGame(this, _device);
            _games.Add(game.GetGameKey(), game);

            game = new WallabyWay.Games.OutbackShapeSorterGame(this, _device);
            _games.Add(game.GetGameKey(), game);


        }

        public Game GetCurrentGame()
        {
            // An unregistered key gives null here, and the calls SetCurrentGame makes on the
            // result would then throw.
            return (Game)_games[_currentGameKey];
        }

        public void EndGame()
        {
            // Relies on SetReturnGame having stored a registered key beforehand.
            SetCurrentGame(_returnGameKey);
        }

        public void SetReturnGame(string returnGameKey)
        {
            _returnGameKey = returnGameKey;
        }

        public void SetCurrentGame(string gameKey)
        {
            // Unload the old game.
            UnloadGame();
            
            _currentGameKey = gameKey;

            // Update menu
            _gameBoard.SetGame(gameKey);

            // Load the new game.
            GetCurrentGame().InitializeGame();
            // The order matters: games build sprites and HUD controls in these steps that
            // StartGame then uses, and the sight word review's LoadHUD reads the word list created
            // in InitializeGame. Each switch repeats all five steps, even for a game that was
            // shown before.
            GetCurrentGame().LoadTextures();
            GetCurrentGame().LoadSprites();       
            GetCurrentGame().LoadHUD(_gameBoard.GetHUD());
            GetCurrentGame().StartGame();
        }

        public void UnloadGame()
        {            
            _gameBoard.GetHUD().RemoveAllControls();
            // Removes every control from the main window, including any panel a game added there
            // itself.
            GetMainWindow().Controls.Clear();            
        }
        
        public Form GetMainWindow()
        {
            return _gameBoard.GetMainWindow();
        }
    }
}

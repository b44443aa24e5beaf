using System.Resources;

using WallabyWay.Common;

namespace WallabyWay
{
	/// <summary>
	/// Board that switches between games and exposes the forms that games draw on.
	/// </summary>
	public interface IGameBoard
	{
		void SetGame(string game);
		MainForm GetHUD(); // games need this to add their stuff to
		MainForm GetMainWindow(); // games need this to add their stuff to
	}
}

//* The game states MinionController compares with GameStateManager.GetGameState()
public enum GameState
{
	/// <summary>
	/// Equal to the _ConstData values, so a cast compares directly with GetGameState().
	/// </summary>
	READY = _ConstData.GAME_STATE_READY,
	PLAY = _ConstData.GAME_STATE_PLAY
}

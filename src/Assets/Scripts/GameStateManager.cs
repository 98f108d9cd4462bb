//* On the scene object "GameStateManager": the one game state (a GAME_STATE_* value) every manager reads and sets
public class GameStateManager : _ConstData
{
    //* the game starts on the elevator stage-select with the title shown
    private int n_GameState = GAME_STATE_SELECT_STAGE_START;

    public int GetGameState()
    {
        return n_GameState;
    }

    public void SetGameState(int state)
    {
        n_GameState = state;
    }
}

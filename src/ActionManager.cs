public class ActionManager {

    public enum Action { TryAgain , ChangePosition , EndTurn , EndGame };



    /// <summary>
    /// this method analyse and decide for use of free shot, next start point or try again!
    /// </summary>
    /// <param name="points">how Many points came from last roll?</param>
    /// <param name="position">at which position you are now?</param>
    /// <returns></returns>
    public static Action NextAction(int points, int position)
    {
        // A new instance per call; Shoot keeps no instance state and reads only static player
        // data.
        ActionManager manager = new ActionManager();
        return manager.Shoot(points, position);
    }

    /// <summary>
    /// Shot Analyse Operation
    /// </summary>
    /// <param name="points">how many points</param>
    /// <param name="position">at which position you are now</param>
    /// <returns>Next action</returns>
    private Action Shoot(int points, int position)
    {
        // Points outside 0–3 throw rather than choosing an action.
        if (points < 0 || points > 3)
        {
            UnityEngine.Debug.Log("INVALID POINTS");
            throw new UnityEngine.UnityException("Invalid points");
        }
        // Position 16 always ends the game, scored or not; a miss there clears slot 15 of the
        // active player's missed array.
        if (position == 16)
        {

            if(PlayersManager.ACTIVE_PLAYER == 1 && points == 0)
            {
                PlayerOne.missed[15] = 0;
            }
            else if (PlayersManager.ACTIVE_PLAYER == 2 && points == 0)
            {
                PlayerTwo.missed[15] = 0;
            }
            return Action.EndGame;
        }
        else if (points > 0)
        {
            // A score from a position divisible by 5 (such as 5, 10 or 15) ends the turn; other
            // positions move on.
            if (position % 5 == 0)
                return Action.EndTurn;
            else
                return Action.ChangePosition;
        }
        else
        {
            return Action.TryAgain;
        }


    }
}
